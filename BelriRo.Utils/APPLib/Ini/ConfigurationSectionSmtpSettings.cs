/*
 * Holds the SMTP settings bound to [smtp] keys: server name and port, authentication mode and
 * credentials, SSL mode and certificate checking. The port must lie in 1–65535 and defaults to 25.
 * The password carries a CipherKey attribute, as the SNMPv3 passwords do.
 */
#region

using System;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace BelriRo.Utils.APPLib.Ini
{
  #region Configuration - Section : [smtp]

  [Serializable]
  [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
  public class ConfigurationSectionSmtpSettings : ConfigurationSectionBase
  {
    [SectionKey("smtp.server.name", true)]
    [ValidationRegEx(@"^[\x20-\x7F\s]+$")]
    [ValidationLength(255, 0)]
    public string ServerName { get; private set; } = string.Empty;

    [SectionKey("smtp.server.port", true)]
    [ValidationValue(65535, 1)]
    public int ServerPort { get; private set; } = 25;


    [SectionKey("smtp.auth", true)]
    public SmtpSettingAuth Auth { get; set; }

    [SectionKey("smtp.auth.username", true)]
    [ValidationRegEx(@"^[\x20-\x7F\s]+$")]
    [ValidationLength(255, 0)]
    public string AuthUsername { get; private set; } = string.Empty;

    /// <summary>
    /// Unlike AuthUsername, this needs at least one character under both its regex and its length
    /// range.
    /// </summary>
    [SectionKey("smtp.auth.password", false)]
    [ValidationRegEx(@"^[\x20-\x7F\s]+$")]
    [CipherKey("CIPHER_KEY_PLACEHOLDER_01")]
    [ValidationLength(255, 1)]
    public string AuthPassword { get; private set; } = string.Empty;

    [SectionKey("smtp.ssl", true)]
    public SmtpSettingSsl Ssl { get; set; }

    /// <summary>
    /// Defaults to true, so certificate checking stays on unless smtp.ssl.verify_certificate sets
    /// it otherwise.
    /// </summary>
    [SectionKey("smtp.ssl.verify_certificate", true)]
    public bool SslVerifyCertificate { get; set; } = true;
  }

  #endregion
}
