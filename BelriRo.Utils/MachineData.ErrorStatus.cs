/*
 * Turns raw status values into a DeviceStatusColor. The HOST-RESOURCES-MIB path takes the string
 * values of hrDeviceStatus, hrPrinterStatus and hrPrinterDetectedErrorState. Brother devices are
 * judged by device status alone, while other makers combine all three values. A separate path maps
 * a numeric ustatus code through a remap table and then through explicit lists and descending
 * ranges. Empty or unparsable input gives NoColor on the HOST-RESOURCES path but ReadyColor on the
 * ustatus path.
 */
using System.Globalization;

namespace BelriRo.Utils
{
    public partial class MachineData
    {
        public static DeviceStatusColor GetDeviceStatusColor(DeviceMaker maker, string hrDeviceStatus, string hrPrinterStatus,
            string hrPrinterDetectedErrorState)
        {
            // Only DeviceMaker.Brother takes the single-value path; every other maker goes through
            // the three-value check.
            return maker == DeviceMaker.Brother ? GetErrorStatusBro(hrDeviceStatus) : GetErrorStatusOther(hrDeviceStatus, hrPrinterStatus, hrPrinterDetectedErrorState);
        }

        public static DeviceStatusColor GetErrorStatusBro(string hrDeviceStatus)
        {
            var deviceStatusColor = DeviceStatusColor.NoColor;

            // Empty or non-numeric input gives NoColor rather than an error color.
            if (string.IsNullOrEmpty(hrDeviceStatus) || !int.TryParse(hrDeviceStatus, out var nDeviceStatus))
                return deviceStatusColor;

            // NoSuch and Running mean ready and Warning means warning. Every other value,
            // including numbers outside the enum, counts as an error.
            switch ((HrDeviceStatus) nDeviceStatus)
            {
                case HrDeviceStatus.NoSuch:
                case HrDeviceStatus.Running:
                    deviceStatusColor = DeviceStatusColor.ReadyColor;
                    break;
                case HrDeviceStatus.Warning:
                    deviceStatusColor = DeviceStatusColor.WarningColor;
                    break;
                default:
                    deviceStatusColor = DeviceStatusColor.ErrorColor;
                    break;
            }

            return deviceStatusColor;
        }

        private static DeviceStatusColor GetErrorStatusOther(string hrDeviceStatus, string hrPrinterStatus,
            string hrPrinterDetectedErrorState)
        {
            // The error state is parsed as hex, and a failed parse leaves 0. The switch compares
            // whole values, so a state that carries more than one condition matches no listed
            // case, unless it equals one exactly, and returns devColor unchanged.
            DeviceStatusColor OtherDeviceColor(DeviceStatusColor devColor)
            {
                int.TryParse(hrPrinterDetectedErrorState, NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                    out var printerState);

                switch ((HrPrinterDetectedErrorStateValue) printerState)
                {
                    case HrPrinterDetectedErrorStateValue.ServiceCall:
                    case HrPrinterDetectedErrorStateValue.Jam:
                    case HrPrinterDetectedErrorStateValue.CoverOpen:
                    case HrPrinterDetectedErrorStateValue.NoToner:
                    case HrPrinterDetectedErrorStateValue.NoPaper:
                        return DeviceStatusColor.ErrorColor;
                    case HrPrinterDetectedErrorStateValue.TonerLow:
                        return DeviceStatusColor.WarningColor;
                }

                return devColor;
            }

            DeviceStatusColor deviceStatusColor;

            // All three strings must be present and the device status must be numeric; otherwise
            // the result is NoColor. A non-numeric printer status is not rejected: TryParse on the
            // next line leaves it at 0.
            if (string.IsNullOrEmpty(hrDeviceStatus) || string.IsNullOrEmpty(hrPrinterStatus) ||
                string.IsNullOrEmpty(hrPrinterDetectedErrorState) || !int.TryParse(hrDeviceStatus, out var nDeviceStatus))
                return DeviceStatusColor.NoColor;

            int.TryParse(hrPrinterStatus, out var nPrinterStatus);
            switch ((HrDeviceStatus) nDeviceStatus)
            {
                case HrDeviceStatus.NoSuch:
                case HrDeviceStatus.Running:
                    deviceStatusColor = DeviceStatusColor.ReadyColor;
                    break;
                case HrDeviceStatus.Warning:
                    // With device status Warning, a printer status of 4 overrides the warning to
                    // ready. Any other printer status defers to the detected error state, with
                    // Warning as the fallback.
                    if (nPrinterStatus == 4)
                    {
                        deviceStatusColor = DeviceStatusColor.ReadyColor;
                    }
                    else
                    {
                        deviceStatusColor = OtherDeviceColor(DeviceStatusColor.WarningColor);
                    }

                    break;
                case HrDeviceStatus.Down:
                    // With device status Down, a printer status of 5 counts as ready. Otherwise
                    // the detected error state decides, with Error as the fallback.
                    if (nPrinterStatus == 5)
                    {
                        deviceStatusColor = DeviceStatusColor.ReadyColor;
                    }
                    else
                    {
                        deviceStatusColor = OtherDeviceColor(DeviceStatusColor.ErrorColor);
                    }

                    break;
                // Other device status values become Error without consulting the printer error
                // state.
                default:
                    deviceStatusColor = DeviceStatusColor.ErrorColor;
                    break;
            }

            return deviceStatusColor;
        }

        public static DeviceStatusColor GetDeviceStatusColorByStatusCode(string ustatus)
        {
            // An empty or non-numeric ustatus counts as ready, not as unknown.
            if (string.IsNullOrEmpty(ustatus))
                return DeviceStatusColor.ReadyColor;

            if (!int.TryParse(ustatus, out var statusCode))
                return DeviceStatusColor.ReadyColor;

            // Remapping happens before any test, so for example 10205 becomes 62003, which later
            // falls in the above-61999 range and yields Warning.
            statusCode = ConvertUStatusWithColor(statusCode);

            DeviceStatusColor deviceStatusColor;
            // The branch order matters: explicit codes are tested before the ranges. For example,
            // 40000 is listed as ready even though the above-39999 range would make it an error.
            // Likewise 35043 is ready while 35000 falls to warning.
            if (statusCode == 0 || statusCode == 1001)
            {
                deviceStatusColor = DeviceStatusColor.ErrorColor;
            }
            else if (statusCode == 40000 || statusCode == 10003 || statusCode == 60003 ||
                     (statusCode >= 35042 && statusCode <= 35045) ||
                     (statusCode >= 60164 && statusCode <= 60167))
            {
                deviceStatusColor = DeviceStatusColor.ReadyColor;
            }
            else if (statusCode == 1 || statusCode == 64002 || statusCode == 64004 ||
                     statusCode == 64008 || statusCode == 64256 ||
                     statusCode == 15000 || statusCode == 15010 ||
                     statusCode == 15020 || statusCode == 15021)
            {
                deviceStatusColor = DeviceStatusColor.ErrorColor;
            }
            else if (statusCode == 10006 || statusCode == 10010 ||
                     statusCode == 70900 ||
                     statusCode == 2 || statusCode == 70001 || statusCode == 70007 ||
                     statusCode == 70050 || statusCode == 70054 ||
                     statusCode == 70060)
            {
                deviceStatusColor = DeviceStatusColor.WarningColor;
            }
            else if (64999 < statusCode)
            {
                deviceStatusColor = DeviceStatusColor.ErrorColor;
            }
            else if (63999 < statusCode)
            {
                deviceStatusColor = DeviceStatusColor.ReadyColor;
            }
            else if (61999 < statusCode)
            {
                deviceStatusColor = DeviceStatusColor.WarningColor;
            }
            else if (59999 < statusCode)
            {
                deviceStatusColor = DeviceStatusColor.ErrorColor;
            }
            else if (39999 < statusCode)
            {
                deviceStatusColor = DeviceStatusColor.ErrorColor;
            }
            else if (34999 < statusCode)
            {
                deviceStatusColor = DeviceStatusColor.WarningColor;
            }
            else if (29999 < statusCode)
            {
                deviceStatusColor = DeviceStatusColor.ErrorColor;
            }
            else if (19999 < statusCode)
            {
                deviceStatusColor = DeviceStatusColor.WarningColor;
            }
            else
            {
                deviceStatusColor = DeviceStatusColor.ReadyColor;
            }

            return deviceStatusColor;
        }

        /// <summary>
        /// Each group of four codes collapses to one representative code that the colour rules
        /// already handle, and all other codes pass through unchanged. For example, 40310 becomes
        /// 40038, which falls in the above-39999 range and gives Error. 10306 becomes 62119, giving
        /// Warning, and 10210 becomes 10006, which is in the explicit warning list.
        /// </summary>
        private static int ConvertUStatusWithColor(int dwStsCode)
        {
            switch (dwStsCode)
            {
                case 40309:
                case 40310:
                case 40311:
                case 40312:
                    dwStsCode = 40038;
                    break;
                case 10209:
                case 10210:
                case 10211:
                case 10212:
                    dwStsCode = 10006;
                    break;
                case 10205:
                case 10206:
                case 10207:
                case 10208:
                    dwStsCode = 62003;
                    break;
                case 10305:
                case 10306:
                case 10307:
                case 10308:
                    dwStsCode = 62119;
                    break;
                case 40305:
                case 40306:
                case 40307:
                case 40308:
                    dwStsCode = 60156;
                    break;
            }

            return dwStsCode;
        }
    }
}
