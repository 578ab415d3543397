/*
 * Binds the same [installation] keys as ConfigurationSectionInstallation except target_filter,
 * using the same defaults and length limits. ShowEula and Test default to true, NoGui to false,
 * and the string settings to empty.
 */
#region

using System;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace BelriRo.Utils.APPLib.Ini
{
  #region Configuration - Section : [installation]

  [Serializable]
  [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
  public class ConfigurationSectionInstallationProxy : ConfigurationSectionBase
  {
    [SectionKey("nogui", true)]
    public bool NoGui { get; set; }

    [SectionKey("show_eula", false)]
    public bool ShowEula { get; set; } = true;

    [SectionKey("test", true)]
    public bool Test { get; set; } = true;

    /// <summary>
    /// The same 234-character limit as LogFolder and ConfigurationSectionInstallation.Folder.
    /// </summary>
    [SectionKey("folder", true)]
    [ValidationLength(234, 0)]
    public string Folder { get; private set; } = string.Empty;

    [SectionKey("usb.location", true)]
    [ValidationLength(255, 0)]
    public string UsbLocation { get; private set; } = string.Empty;

    [SectionKey("usb.contact", true)]
    [ValidationLength(255, 0)]
    public string UsbContact { get; private set; } = string.Empty;
  }

  #endregion
}
