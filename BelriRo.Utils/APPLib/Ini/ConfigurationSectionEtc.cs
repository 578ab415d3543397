/*
 * Holds the [etc] settings: SNMP v1 and v3, the log folder, the UI language, a lock password hash,
 * two test mail addresses and a task limit. Each setting is a property bound to an INI key by
 * SectionKey, and many carry validation attributes. While the file is parsed, CheckAndSetIniKey is
 * called for each key and notes when lock.password appears. CheckSectionSetting then runs the base
 * checks and adds SNMPv3 privacy key checks. ConvertToSnmpConfig copies the result into an
 * SnmpConfig. String settings have private setters, so outside code can read them but cannot
 * assign them.
 */
#region

using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using Library.Network.Snmp;

#endregion

namespace BelriRo.Utils.APPLib.Ini
{
  #region Configuration - Section : [etc]

  [Serializable]
  [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
  public class ConfigurationSectionEtc : ConfigurationSectionBase
  {
    #region Public Enumerations
    /// <summary>
    /// The EnumKeyValInfo text on each member is the lowercase spelling paired with that member,
    /// such as "sha1" for Sha1.
    /// </summary>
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
    /// The pattern needs one or more characters, each in 0x20–0x7F or whitespace, so non-ASCII text
    /// such as accented letters fails it.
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
    /// With no initializer this starts as Md5, the member with value 0. Snmpv3PriProtocol likewise
    /// starts as Des, and Snmpv3Keytype as Default.
    /// </summary>
    [SectionKey("snmpv3.hash", true)]
    public Snmpv3HashType Snmpv3Hash { get; set; }

    [SectionKey("snmpv3.auth_password", true)]
    [CipherKey("CIPHER_KEY_PLACEHOLDER_02")]
    [ValidationRegEx(@"^[\x20-\x7F\s]+$")]
    [ValidationLength(16, 1)]
    public string Snmpv3AuthPassword { get; private set; } = string.Empty;

    [SectionKey("snmpv3.pri_protocol", true)]
    public Snmpv3PriProtocolType Snmpv3PriProtocol { get; set; }

    [SectionKey("snmpv3.pri_password", true)]
    [CipherKey("CIPHER_KEY_PLACEHOLDER_03")]
    [ValidationRegEx(@"^[\x20-\x7F\s]+$")]
    [ValidationLength(16, 1)]
    public string Snmpv3PriPassword { get; private set; } = string.Empty;

    [SectionKey("snmpv3.keytype", true)]
    public Snmpv3KeyType Snmpv3Keytype { get; set; }

    /// <summary>
    /// Its allowed length of 32 to 40 matches the two key lengths that CheckSectionSetting requires
    /// of the privacy key for DES and AES.
    /// </summary>
    [SectionKey("snmpv3.auth_key", true)]
    [CipherKey("CIPHER_KEY_PLACEHOLDER_04")]
    [ValidationLength(40, 32)]
    public string Snmpv3AuthKey { get; private set; } = string.Empty;

    [SectionKey("snmpv3.pri_key", true)]
    [CipherKey("CIPHER_KEY_PLACEHOLDER_05")]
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
    /// It has no initializer, so it stays null until the key is set.
    /// </summary>
    [SectionKey("lock.password", false)]
    [HashKey]
    [ValidationRegEx(@"^[\x20-\x7F\s]+$")]
    [ValidationLength(255, 1)]
    public string LockPasswordHash { get; private set; }

    /// <summary>
    /// \A and \z anchor the whole string, so trailing text or a newline fails the match.
    /// </summary>
    [SectionKey("test.device.log.to", true)]
    [ValidationRegEx(@"\A[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z0-9-]+\z")]
    [ValidationLength(255, 0)]
    public string TestDeviceLogTo { get; private set; } = string.Empty;

    [SectionKey("test.device.status.to", true)]
    [ValidationRegEx(@"\A[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z0-9-]+\z")]
    [ValidationLength(255, 0)]
    public string TestDeviceStatusTo { get; private set; } = string.Empty;

    /// <summary>
    /// Defaults to 1500 when connection.max_task is absent.
    /// </summary>
    [SectionKey("connection.max_task", false)]
    [ValidationValue(100000, 1)]
    public int MaxTask { get; set; } = 1500;

    /// <summary>
    /// Lock.password を平文で代入したかどうか
    /// </summary>
    public bool IslockPasswordPlainAssigned = false;

    /// <summary>
    /// The flag is set whenever the key is exactly "lock.password", compared case-sensitively. It
    /// is set before the base parses the value, so it stays true even if the base rejects that
    /// value. Nothing here ever resets it.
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
      // A SyntaxErrorInvalidKeyDefinition from the base checks is passed on as
      // MissingIndispensableKeyDefinition. Only the key checks below report
      // SyntaxErrorInvalidKeyDefinition from this method.
      if (rv == ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition)
        return ConfigurationControlBase.ParseIniFileError.MissingIndispensableKeyDefinition;

      // Privacy key checks apply only when SNMPv3 is on and the key type is binary_key, and an
      // empty key is skipped. Otherwise the base result is returned unchanged.
      if (!Snmpv3Enable || Snmpv3Keytype != Snmpv3KeyType.BinaryKey)
        return rv;
      if (Snmpv3PriKey == string.Empty)
        return rv;

      // A DES key must be 32 characters and an AES key 40. For example, a 40-character key with
      // pri_protocol=des fails here, and errorItem receives the key text.
      if ((Snmpv3PriProtocol == Snmpv3PriProtocolType.Des && Snmpv3PriKey.Length != 32) ||
          (Snmpv3PriProtocol == Snmpv3PriProtocolType.Aes && Snmpv3PriKey.Length != 40))
      {
        errorItem = "snmpv3.pri_key=" + Snmpv3PriKey;
        return ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
      }
      // Decodes the hex pairs into bytes. For example, "0A" becomes 10. A pair that is not hex
      // is reported as an invalid key definition.
      if (Snmpv3PriProtocol == Snmpv3PriProtocolType.Des && Snmpv3PriKey.Length == 32)
      {
        // 32 hex characters make 16 bytes, one for each pair of characters.
        var bytes = new byte[16];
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
        // Only bytes 0–7, the first 16 hex characters, go to DES.IsWeakKey. Bytes 8–15 are decoded
        // above but not tested.
        var inputKey = new byte[8];
        Buffer.BlockCopy(bytes, 0, inputKey, 0, 8);
        if (DES.IsWeakKey(inputKey))
        {
          // This replaces whatever the base returned. Unlike the format errors, errorItem gets
          // only the key name and not its value.
          rv = ConfigurationControlBase.ParseIniFileError.SnmpV3WellKnownSimpleDesKeyError;
          errorItem = "snmpv3.pri_key";
        }
      }
      // AES keys that pass the length check are returned here without any hex decoding.
      return rv;
    }

    /// <summary>
    /// config must not be null. Password and key strings are copied only when non-empty, so empty
    /// settings leave the config's existing values in place.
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
      // The hash and privacy protocol become the numeric codes 1–4 that SnmpConfig takes. An enum
      // value outside the declared members throws ArgumentOutOfRangeException, by which point the
      // fields above have already been written to config.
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
      // Each key type maps one-to-one onto SnmpConfig.SnmpV3KeyType.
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
