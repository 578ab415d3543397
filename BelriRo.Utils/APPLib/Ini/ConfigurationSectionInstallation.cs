/*
 * Holds the [installation] settings bound to INI keys: nogui, show_eula, test, the install folder,
 * a target filter and the USB location and contact strings. Only Folder, UsbLocation and
 * UsbContact carry length validation. ShowEula and Test default to true, and NoGui defaults to
 * false.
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
  public class ConfigurationSectionInstallation : ConfigurationSectionBase
  {
    [SectionKey("nogui", true)]
    public bool NoGui { get; set; }

    [SectionKey("show_eula", false)]
    public bool ShowEula { get; set; } = true;

    [SectionKey("test", true)]
    public bool Test { get; set; } = true;

    [SectionKey("folder", true)]
    [ValidationLength(234, 0)]
    public string Folder { get; private set; } = string.Empty;

    /// <summary>
    /// The property name TargeFilter differs from the key target_filter. The key is the name used
    /// in the INI file.
    /// </summary>
    [SectionKey("target_filter", true)]
    public TargetFilter TargeFilter { get; set; }

    [SectionKey("usb.location", true)]
    [ValidationLength(255, 0)]
    public string UsbLocation { get; private set; } = string.Empty;

    [SectionKey("usb.contact", true)]
    [ValidationLength(255, 0)]
    public string UsbContact { get; private set; } = string.Empty;
  }

  #endregion
}
