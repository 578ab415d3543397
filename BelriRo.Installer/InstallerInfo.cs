/*
 * Compile-time names the installer uses for the GUI launcher, four filter text files and the
 * default and proxy default INI files.
 */
namespace BelriRo.Installer {
	public static class InstallerInfo {
		public const string BelriRoGuiName = "BelriRo.Gui";
		public const string BelriRoGuiLauncherName = BelriRoGuiName + ".Launcher";
		/// <summary>
		/// Concatenates to "BelriRo.Gui.Launcher.exe", so renaming BelriRoGuiName renames all
		/// three.
		/// </summary>
		public const string BelriRoGuiLauncherExeName = BelriRoGuiName + ".Launcher.exe";
		public const string FilterFileIpAddress = @"\ipaddress.txt";
		public const string FilterFileSerials = @"\serials.txt";
		public const string FilterFileMacAddress = @"\macaddress.txt";
		public const string FilterFileModelNames = @"\modelnames.txt";

		public const string FileNameDefault = "BelriRoDefault.ini";
		public const string FileNameProxyDefault = "BelriRoProxyDefault.ini";
		/// <summary>
		/// The same two INI names with a leading backslash, like the filter file constants.
		/// </summary>
		public const string FilePathNameDefault = @"\BelriRoDefault.ini";
		public const string FilePathNameProxyDefault = @"\BelriRoProxyDefault.ini";
	}
}
