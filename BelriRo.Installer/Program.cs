using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Library.Network.Snmp;

namespace BelriRo.Installer {
	/// <summary>
	/// Only Success means a clean install; all other members are errors or warnings.
	/// </summary>
	public enum InstallerResult {
		ErrorCannotCreateFolder,
		ErrorConnectDevices,
		ErrorNoDevices,
		ErrorNoDevicesSerial,
		ErrorNoDevicesIp,
		ErrorNoDevicesMac,
		ErrorNoDevicesModelName,
		ErrorConnectEmailServer,
		WarningNotEnoughDevicesSerial,
		WarningNotEnoughDevicesIp,
		WarningNotEnoughDevicesMac,
		WarningNotEnoughDevicesModelName,
		ErrorSnmpAgent,
		ErrorNoDevicesSnmpAgent,
		ErrorUnknown,
		Success,
		/// <summary>
		/// Installed, but one part of the Windows host's setup was left undone: the readme, the
		/// .NET Framework check, a bundled installer or the service registration.
		/// </summary>
		InSuccess_Readme,
		InSuccess_DotNet,
		InSuccess_AllInstaller,
		InSuccess_Service,
	}
}
