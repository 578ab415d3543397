/*
 * Holds the same SNMP, log folder, language and lock password settings as ConfigurationSectionEtc.
 * It does not have the test mail addresses or connection.max_task. The CheckAndSetIniKey,
 * CheckSectionSetting and ConvertToSnmpConfig methods follow the same steps, so any change to one
 * class's checks or mapping usually belongs in the other as well. The enums are nested in this
 * class, so they are separate types from the ones in ConfigurationSectionEtc even though their
 * members match.
 */
#region

using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using Library.Network.Snmp;

#endregion

namespace BelriRo.Utils.APPLib.Ini
{
  #region Configuration - Section : [server]

  [Serializable]
  [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
  public class ConfigurationSectionEtcProxy : ConfigurationSectionBase
  {
    #region Public Enumerations
    public enum Snmpv3HashType
    {
      [EnumKeyValInfo("md5")] Md5,

      [EnumKeyValInfo("sha1")] Sha1
    }

    public enum Snmpv3PriProtocolType
    {
      [EnumKeyValInfo("des")] Des,

      [EnumKeyValInfo("aes")] Aes
    }

    public enum Snmpv3KeyType
    {
      [EnumKeyValInfo("default")] Default,

      [EnumKeyValInfo("password")] Password,

      [EnumKeyValInfo("binary_key")] BinaryKey
    }

    #endregion

    [SectionKey("snmpv1.enable", true)]
    public bool Snmpv1Enable { get; set; } = true;

    /// <summary>
    /// Each string must be one or more characters that are either whitespace or in 0x20–0x7F.
    /// </summary>
    [SectionKey("snmpv1.read_community_name", true)]
    [ValidationRegEx(@"^[\x20-\x7F\s]+$")]
    [ValidationLength(255, 0)]
    public string Snmpv1ReadCommunityName { get; private set; } = "public";

    [SectionKey("snmpv1.write_community_name", true)]
    [ValidationRegEx(@"^[\x20-\x7F\s]+$")]
    [ValidationLength(255, 0)]
    public string Snmpv1WriteCommunityName { get; private set; } = "internal";

    [SectionKey("snmpv3.enable", true)]
    public bool Snmpv3Enable { get; set; }

    [SectionKey("snmpv3.username", true)]
    [ValidationRegEx(@"^[\x20-\x7F\s]+$")]
    [ValidationLength(32, 1)]
    public string Snmpv3UserName { get; private set; } = "admin";

    /// <summary>
    /// Starts as Md5, the enum's zero value, since there is no initializer. Snmpv3PriProtocol and
    /// Snmpv3Keytype start as Des and Default in the same way.
    /// </summary>
    [SectionKey("snmpv3.hash", true)]
    public Snmpv3HashType Snmpv3Hash { get; set; }

    [SectionKey("snmpv3.auth_password", true)]
    [CipherKey("CIPHER_KEY_PLACEHOLDER_06")]
    [ValidationRegEx(@"^[\x20-\x7F\s]+$")]
    [ValidationLength(16, 1)]
    public string Snmpv3AuthPassword { get; private set; } = string.Empty;

    [SectionKey("snmpv3.pri_protocol", true)]
    public Snmpv3PriProtocolType Snmpv3PriProtocol { get; set; }

    [SectionKey("snmpv3.pri_password", true)]
    [CipherKey("CIPHER_KEY_PLACEHOLDER_07")]
    [ValidationRegEx(@"^[\x20-\x7F\s]+$")]
    [ValidationLength(16, 1)]
    public string Snmpv3PriPassword { get; private set; } = string.Empty;

    [SectionKey("snmpv3.keytype", true)]
    public Snmpv3KeyType Snmpv3Keytype { get; set; }

    [SectionKey("snmpv3.auth_key", true)]
    [CipherKey("CIPHER_KEY_PLACEHOLDER_08")]
    [ValidationLength(40, 32)]
    public string Snmpv3AuthKey { get; private set; } = string.Empty;

    /// <summary>
    /// The 32 to 40 length range here allows both the DES length (32) and the AES length (40) that
    /// CheckSectionSetting enforces.
    /// </summary>
    [SectionKey("snmpv3.pri_key", true)]
    [CipherKey("CIPHER_KEY_PLACEHOLDER_09")]
    [ValidationLength(40, 32)]
    public string Snmpv3PriKey { get; private set; } = string.Empty;

    [SectionKey("snmpv3.contextname", true)]
    [ValidationRegEx(@"^[\x20-\x7F\s]+$")]
    [ValidationLength(32, 0)]
    public string Snmpv3ContextName { get; private set; } = string.Empty;

    [SectionKey("log.folder", true)]
    [ValidationLength(234, 0)]
    public string LogFolder { get; private set; } = string.Empty;

    [SectionKey("lang", true)]
    public UiLanguage Lang { get; set; } = UiLanguage.English;

    /// <summary>
    /// Stays null unless lock.password is set.
    /// </summary>
    [SectionKey("lock.password", false)]
    [HashKey]
    [ValidationRegEx(@"^[\x20-\x7F\s]+$")]
    [ValidationLength(255, 1)]
    public string LockPasswordHash { get; private set; }
    
    /// <summary>
    /// Lock.password を平文で代入したかどうか
    /// </summary>
    public bool IslockPasswordPlainAssigned = false;

    /// <summary>
    /// The flag becomes true as soon as the exact key "lock.password" is seen, whether or not the
    /// base then accepts the value. It is never cleared here.
    /// </summary>
    public override ConfigurationControlBase.ParseIniFileError CheckAndSetIniKey(string key, string value)
    {
      if (key == "lock.password") // security 
        IslockPasswordPlainAssigned = true;
      return base.CheckAndSetIniKey(key, value);
    }

    public override ConfigurationControlBase.ParseIniFileError CheckSectionSetting(ref string errorItem)
    {
      ConfigurationControlBase.ParseIniFileError rv;

      rv = base.CheckSectionSetting(ref errorItem);
      // The base result SyntaxErrorInvalidKeyDefinition is reported as
      // MissingIndispensableKeyDefinition, which leaves the syntax error code to mean a bad
      // privacy key.
      if (rv == ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition)
        return ConfigurationControlBase.ParseIniFileError.MissingIndispensableKeyDefinition;

      // The key is checked only with SNMPv3 on, keytype=binary_key and a non-empty pri_key.
      if (!Snmpv3Enable || Snmpv3Keytype != Snmpv3KeyType.BinaryKey)
        return rv;
      if (Snmpv3PriKey == string.Empty)
        return rv;

      // For example, a 32-character key with pri_protocol=aes fails because AES needs 40
      // characters. errorItem then holds the key and its value.
      if ((Snmpv3PriProtocol == Snmpv3PriProtocolType.Des && Snmpv3PriKey.Length != 32) ||
          (Snmpv3PriProtocol == Snmpv3PriProtocolType.Aes && Snmpv3PriKey.Length != 40))
      {
        errorItem = "snmpv3.pri_key=" + Snmpv3PriKey;
        return ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
      }
      // Only DES keys are decoded and tested. AES keys that pass the length check go straight to
      // the return.
      if (Snmpv3PriProtocol == Snmpv3PriProtocolType.Des && Snmpv3PriKey.Length == 32)
      {
        var bytes = new byte[16];
        // Hex pairs become bytes, and only the first 8 are tested. Non-hex text is reported as
        // an invalid key definition.
        for (var i = 0; i < Snmpv3PriKey.Length / 2; i++)
        {
          var key = Snmpv3PriKey.Substring(i * 2, 2);
          try
          {
            bytes[i] = (byte)Convert.ToInt32(key, 16);
          }
          catch (Exception e) when (e is FormatException || e is ArgumentException)
          {
            errorItem = "snmpv3.pri_key=" + Snmpv3PriKey;
            return ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
          }
        }
        // The 8 bytes copied here are what DES.IsWeakKey receives.
        var inputKey = new byte[8];
        Buffer.BlockCopy(bytes, 0, inputKey, 0, 8);
        if (DES.IsWeakKey(inputKey))
        {
          // This overrides the base result. errorItem names only the key, without its value.
          rv = ConfigurationControlBase.ParseIniFileError.SnmpV3WellKnownSimpleDesKeyError;
          errorItem = "snmpv3.pri_key";
        }
      }
      return rv;
    }

    /// <summary>
    /// Empty password and key strings are not copied, so config keeps what it already held for
    /// them. The user name and context name are always copied, even when empty.
    /// </summary>
    public void ConvertToSnmpConfig(SnmpConfig config)
    {
      config.Snmpv1Enable = Snmpv1Enable;
      config.Snmpv3Enable = Snmpv3Enable;
      config.ReadCommunity = Snmpv1ReadCommunityName;
      config.WriteCommunity = Snmpv1WriteCommunityName;

      if (!string.IsNullOrEmpty(Snmpv3AuthPassword))
        config.AuthenticationPassword = Snmpv3AuthPassword;
      if (!string.IsNullOrEmpty(Snmpv3PriPassword))
        config.PrivacyPassword = Snmpv3PriPassword;
      if (!string.IsNullOrEmpty(Snmpv3AuthKey))
        config.AuthenticationBinaryKeyString = Snmpv3AuthKey;
      if (!string.IsNullOrEmpty(Snmpv3PriKey))
        config.PrivacyBinaryKeyString = Snmpv3PriKey;
      config.UserName = Snmpv3UserName;
      config.ContextName = Snmpv3ContextName;
      // Md5, Sha1, Des and Aes become codes 1, 2, 3 and 4. An undeclared enum value throws
      // ArgumentOutOfRangeException after the earlier fields are already set.
      switch (Snmpv3Hash)
      {
        case Snmpv3HashType.Md5:
          config.V3AuthProto = 1;
          break;
        case Snmpv3HashType.Sha1:
          config.V3AuthProto = 2;
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
      switch (Snmpv3PriProtocol)
      {
        case Snmpv3PriProtocolType.Des:
          config.V3PrivacyProto = 3;
          break;
        case Snmpv3PriProtocolType.Aes:
          config.V3PrivacyProto = 4;
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
      switch (Snmpv3Keytype)
      {
        case Snmpv3KeyType.BinaryKey:
          config.KeyType = SnmpConfig.SnmpV3KeyType.BinaryKey;
          break;
        case Snmpv3KeyType.Password:
          config.KeyType = SnmpConfig.SnmpV3KeyType.Password;
          break;
        case Snmpv3KeyType.Default:
          config.KeyType = SnmpConfig.SnmpV3KeyType.Default;
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }
  }

  #endregion
}
