/*
 * Holds installation setting key names, such as the EULA flag, GUI switch, folder and USB location
 * and contact, as compile-time string constants.
 */
namespace BelriRo.Utils.APPLib.Ini.ConfigConstans
{
    //----------------------------------------------------------
    // Installation Attribute
    //----------------------------------------------------------
    public class ConfigConstantsInstallation
    {
        public const string ShowEula = "show_eula";
        public const string Test = "test";
        public const string NoGui = "nogui";
        public const string Folder = "folder";
        public const string TargetFilter = "target_filter";

        /// <summary>
        /// The USB keys use a dotted 'usb.' prefix, unlike the plain keys above.
        /// </summary>
        public const string UsbLocation = "usb.location";
        public const string UsbContact = "usb.contact";
    }
}
