/*
 * Maps InstallerResult values to text in two forms. ToDialogString builds localized dialog text
 * from StringTable_Installer, usually a headline and a tip joined by "\n". ToLoggerString returns
 * fixed English sentences for the log. Both switches end in the same default, which formats the
 * enum value, so a value missing from either switch still yields placeholder text instead of
 * throwing. A new result value needs a case in both switches to avoid that placeholder.
 */
using BelriRo.Installer.Strings;

namespace BelriRo.Installer
{
    internal static class InstallerResultExt
    {
        /// <summary>
        /// Each case picks a headline and, for most codes, a tip that tells the user what to check.
        /// Both parts come from the current language's string table.
        /// </summary>
        public static string ToDialogString(this InstallerResult installerResult)
        {
            switch (installerResult)
            {
                case InstallerResult.ErrorCannotCreateFolder:
                    return StringTable_Installer.Installer_ErrorCannotCreateFolder + "\n"
                        + StringTable_Installer.TipInfo_MakeSureStorage;
                case InstallerResult.ErrorConnectDevices:
                    return StringTable_Installer.Installer_ErrorConnectDevices + "\n"
                        + StringTable_Installer.TipInfo_CheckDeviceNetwork;
                case InstallerResult.ErrorNoDevices:
                    return StringTable_Installer.Installer_ErrorNoDevices + "\n"
                        + StringTable_Installer.TipInfo_CheckDeviceNetwork;
                case InstallerResult.ErrorNoDevicesSerial:
                    return StringTable_Installer.Installer_ErrorNoDevices_Serial + "\n"
                        + StringTable_Installer.TipInfo_CheckSerialNumber;
                case InstallerResult.ErrorNoDevicesIp:
                    return StringTable_Installer.Installer_ErrorNoDevices_IP + "\n"
                        + StringTable_Installer.TipInfo_CheckIP;
                case InstallerResult.ErrorNoDevicesMac:
                    return StringTable_Installer.Installer_ErrorNoDevices_MAC + "\n"
                        + StringTable_Installer.TipInfo_CheckMAC;
                case InstallerResult.ErrorNoDevicesModelName:
                    return StringTable_Installer.Installer_ErrorNoDevices_ModelName + "\n"
                        + StringTable_Installer.TipInfo_CheckModelName;
                case InstallerResult.ErrorConnectEmailServer:
                    return StringTable_Installer.Installer_ErrorConnectEmailServer + "\n"
                        + StringTable_Installer.TipInfo_CheckEmailServer;
                case InstallerResult.ErrorNoDevicesSnmpAgent:
                    // Appending "" leaves only the headline; no tip follows for this code.
                    return StringTable_Installer.Installer_ErrorNoDevices + "";
                case InstallerResult.ErrorSnmpAgent:
                    // The SNMP failure is shown as a report line, "<test name> : <error>", instead
                    // of a headline and tip.
                    return StringTable_Installer.Report_SnmpCommunicationTest + " : "
                        + StringTable_Installer.Report_TestError;
                case InstallerResult.ErrorUnknown:
                    return StringTable_Installer.Installer_ErrorUnknown;
                case InstallerResult.WarningNotEnoughDevicesSerial:
                    return StringTable_Installer.Installer_WarningNotEnoughDevices_Serial + "\n"
                        + StringTable_Installer.TipInfo_CheckSerialNumber;
                case InstallerResult.WarningNotEnoughDevicesIp:
                    return StringTable_Installer.Installer_WarningNotEnoughDevices_IP + "\n"
                        + StringTable_Installer.TipInfo_CheckIP;
                case InstallerResult.WarningNotEnoughDevicesMac:
                    return StringTable_Installer.Installer_WarningNotEnoughDevices_MAC + "\n"
                        + StringTable_Installer.TipInfo_CheckMAC;
                case InstallerResult.WarningNotEnoughDevicesModelName:
                    return StringTable_Installer.Installer_WarningNotEnoughDevices_ModelName + "\n"
                        + StringTable_Installer.TipInfo_CheckModelName;
                // Installed, with the step left undone on the next line.
                case InstallerResult.InSuccess_Readme:
                    return StringTable_Installer.Installer_InstallationComplete + "\n"
                        + StringTable_Installer.Report_CopyError;
                // Both codes share the generic finished-with-warning text, so the dialog does not
                // say which of the two steps failed.
                case InstallerResult.InSuccess_DotNet:
                case InstallerResult.InSuccess_AllInstaller:
                    return StringTable_Installer.Installer_InstallationComplete + "\n"
                        + StringTable_Installer.Report_FinishWithWarning;
                case InstallerResult.InSuccess_Service:
                    // The service step is reported as a failed report item beneath the completion
                    // headline.
                    return StringTable_Installer.Installer_InstallationComplete + "\n"
                        + StringTable_Installer.Report_RegisterService + " : " + StringTable_Installer.Report_TestError;
                default:
                    // The "G" format writes the enum member name; for a numeric value with no
                    // member it writes the number, such as "(TBD)Undefined Msg: 99".
                    return string.Format("(TBD)Undefined Msg: {0:G}", installerResult);
            }
        }
        // for log
        public static string ToLoggerString(this InstallerResult installerResult)
        {
            // The texts do not depend on the UI language, and each one describes its case in full,
            // unlike the shorter dialog text.
            switch (installerResult)
            {
                case InstallerResult.ErrorCannotCreateFolder:
                    return "Unable to create the installation folder. Make sure you have enough storage space or permissions to create this folder.";
                case InstallerResult.ErrorConnectDevices:
                    return "Some of the devices specified can not be found. Check the devices are switched on and their network settings are configured correctly.";
                case InstallerResult.ErrorNoDevices:
                    return "No devices were found. Check the devices are switched on and their network settings are configured correctly.";
                case InstallerResult.ErrorNoDevicesSerial:
                    // The "ErrorNoDevices..." cases mean that none of the specified devices was
                    // found. The matching "Warning..." cases below mean that only some were
                    // missing.
                    return "Based on the serial numbers provided, all of the devices with those serial numbers can not be found. Check the serial numbers specified are correct and that the devices are switched on and their network settings are configured correctly.";
                case InstallerResult.ErrorNoDevicesIp:
                    return "Based on the IP addresses provided, all of the devices with those IP addresses can not be found. Check the IP addresses specified are correct and that the devices are switched on and their network settings are configured correctly.";
                case InstallerResult.ErrorNoDevicesMac:
                    return "Based on the MAC addresses provided, all of the devices with those MAC addresses can not be found. Check the MAC addresses specified are correct and that the devices are switched on and their network settings are configured correctly.";
                case InstallerResult.ErrorNoDevicesModelName:
                    return "Based on the model names provided, all of the devices with those model names can not be found. Check the model names specified are correct and that the devices are switched on and their network settings are configured correctly.";
                case InstallerResult.ErrorConnectEmailServer:
                    return "Unable to communicate with the email server you have specified. Check that  you have configured the email server settings correctly.";
                case InstallerResult.ErrorUnknown:
                    return "An unknown error occurred.";
                case InstallerResult.WarningNotEnoughDevicesSerial:
                    return "Based on the serial numbers provided, some of the devices with those serial numbers can not be found. Check the serial numbers specified are correct and that the devices are switched on and their network settings are configured correctly.";
                case InstallerResult.WarningNotEnoughDevicesIp:
                    return "Based on the IP addresses provided, some of the devices with those IP addresses can not be found. Check the IP addresses specified are correct and that the devices are switched on and their network settings are configured correctly.";
                case InstallerResult.WarningNotEnoughDevicesMac:
                    return "Based on the MAC addresses provided, some of the devices with those MAC addresses can not be found. Check the MAC addresses specified are correct and that the devices are switched on and their network settings are configured correctly.";
                case InstallerResult.WarningNotEnoughDevicesModelName:
                    return "Based on the model names provided, some of the devices with those model names can not be found. Check the model names specified are correct and that the devices are switched on and their network settings are configured correctly.";
                case InstallerResult.ErrorSnmpAgent:
                    return "SNMP Connection Test : Faild.";
                case InstallerResult.ErrorNoDevicesSnmpAgent:
                    // This has the same meaning as ErrorNoDevices but gives no hint about what to
                    // check.
                    return "No devices were found..";
                // Each InSuccess_ message names the single step that did not finish while the
                // installation itself completed.
                case InstallerResult.InSuccess_Readme:
                    return "Installation is complete, but the readme file could not be copied.";
                case InstallerResult.InSuccess_DotNet:
                    return "Installation is complete, but the .NET Framework check did not finish.";
                case InstallerResult.InSuccess_AllInstaller:
                    return "Installation is complete, but a bundled installer did not finish.";
                case InstallerResult.InSuccess_Service:
                    return "Installation is complete, but the service could not be registered.";
                default:
                    // Same fallback as the dialog text, so a missing case shows the enum name in
                    // the log.
                    return string.Format("(TBD)Undefined Msg: {0:G}", installerResult);
            }
        }
    }
}
