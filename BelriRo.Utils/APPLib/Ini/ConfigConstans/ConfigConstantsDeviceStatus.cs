/*
 * Key names for the device status settings: the on/off switch, separate period keys for network
 * and USB devices, the sender address, the model, and the option for the drum-replacement notice.
 */
namespace BelriRo.Utils.APPLib.Ini.ConfigConstans
{
    public class ConfigConstantsDeviceStatus
    {
        public const string Enable = "enable";
        public const string PeriodNetwork = "period.network";
        public const string PeriodUsb = "period.usb";
        public const string EmailFrom = "email.from";
        public const string Model = "model";
        public const string SendReplaceDrumOnceForAllColor = "send.replace_drum.once_for_allcolor";
    }
}
