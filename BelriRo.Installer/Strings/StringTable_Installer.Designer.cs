namespace BelriRo.Installer.Strings {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class StringTable_Installer {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StringTable_Installer() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BelriRo.Installer.Strings.StringTable_Installer", typeof(StringTable_Installer).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string DlgTitle_Installer {
            get {
                return ResourceManager.GetString("DlgTitle_Installer", resourceCulture);
            }
        }
        
        internal static string Error_IncompleteINIFile {
            get {
                return ResourceManager.GetString("Error_IncompleteINIFile", resourceCulture);
            }
        }
        
        internal static string Error_INIFileIO {
            get {
                return ResourceManager.GetString("Error_INIFileIO", resourceCulture);
            }
        }
        
        internal static string Error_InvalidInstallPath {
            get {
                return ResourceManager.GetString("Error_InvalidInstallPath", resourceCulture);
            }
        }
        
        internal static string Installer_CompleteAndVerified {
            get {
                return ResourceManager.GetString("Installer_CompleteAndVerified", resourceCulture);
            }
        }
        
        internal static string Installer_ErrorCannotCreateFolder {
            get {
                return ResourceManager.GetString("Installer_ErrorCannotCreateFolder", resourceCulture);
            }
        }
        
        internal static string Installer_ErrorConnectDevices {
            get {
                return ResourceManager.GetString("Installer_ErrorConnectDevices", resourceCulture);
            }
        }
        
        internal static string Installer_ErrorConnectEmailServer {
            get {
                return ResourceManager.GetString("Installer_ErrorConnectEmailServer", resourceCulture);
            }
        }
        
        internal static string Installer_ErrorNoDevices {
            get {
                return ResourceManager.GetString("Installer_ErrorNoDevices", resourceCulture);
            }
        }
        
        internal static string Installer_ErrorNoDevices_ModelName {
            get {
                return ResourceManager.GetString("Installer_ErrorNoDevices_ModelName", resourceCulture);
            }
        }
        
        internal static string Installer_ErrorNoDevices_Serial {
            get {
                return ResourceManager.GetString("Installer_ErrorNoDevices_Serial", resourceCulture);
            }
        }
        
        internal static string Installer_ErrorNoDevices_IP {
            get {
                return ResourceManager.GetString("Installer_ErrorNoDevices_IP", resourceCulture);
            }
        }
        
        internal static string Installer_ErrorNoDevices_MAC {
            get {
                return ResourceManager.GetString("Installer_ErrorNoDevices_MAC", resourceCulture);
            }
        }
        
        internal static string Installer_ErrorUnknown {
            get {
                return ResourceManager.GetString("Installer_ErrorUnknown", resourceCulture);
            }
        }
        
        internal static string Installer_InstallationComplete {
            get {
                return ResourceManager.GetString("Installer_InstallationComplete", resourceCulture);
            }
        }
        
        internal static string Installer_SaveReport {
            get {
                return ResourceManager.GetString("Installer_SaveReport", resourceCulture);
            }
        }
        
        internal static string Installer_SelectInstallFolder {
            get {
                return ResourceManager.GetString("Installer_SelectInstallFolder", resourceCulture);
            }
        }
        
        internal static string Installer_WarningNotEnoughDevices_Serial {
            get {
                return ResourceManager.GetString("Installer_WarningNotEnoughDevices_Serial", resourceCulture);
            }
        }
        
        internal static string Installer_WarningNotEnoughDevices_IP {
            get {
                return ResourceManager.GetString("Installer_WarningNotEnoughDevices_IP", resourceCulture);
            }
        }
        
        internal static string Installer_WarningNotEnoughDevices_MAC {
            get {
                return ResourceManager.GetString("Installer_WarningNotEnoughDevices_MAC", resourceCulture);
            }
        }
        
        internal static string Installer_WarningNotEnoughDevices_ModelName {
            get {
                return ResourceManager.GetString("Installer_WarningNotEnoughDevices_ModelName", resourceCulture);
            }
        }
        
        internal static string Installer_LogFileNotAccess {
            get {
                return ResourceManager.GetString("Installer_LogFileNotAccess", resourceCulture);
            }
        }
        
        internal static string Report_CopyDone {
            get {
                return ResourceManager.GetString("Report_CopyDone", resourceCulture);
            }
        }
        
        internal static string Report_CopyError {
            get {
                return ResourceManager.GetString("Report_CopyError", resourceCulture);
            }
        }
        
        internal static string Report_CreateStartMenu {
            get {
                return ResourceManager.GetString("Report_CreateStartMenu", resourceCulture);
            }
        }
        
        internal static string Report_DeleteMenu {
            get {
                return ResourceManager.GetString("Report_DeleteMenu", resourceCulture);
            }
        }
        
        internal static string Report_DeleteProgram {
            get {
                return ResourceManager.GetString("Report_DeleteProgram", resourceCulture);
            }
        }
        
        internal static string Report_DeleteStartup {
            get {
                return ResourceManager.GetString("Report_DeleteStartup", resourceCulture);
            }
        }
        
        internal static string Report_Discover {
            get {
                return ResourceManager.GetString("Report_Discover", resourceCulture);
            }
        }
        
        internal static string Report_DiscoverFailed {
            get {
                return ResourceManager.GetString("Report_DiscoverFailed", resourceCulture);
            }
        }
        
        internal static string Report_DiscoverFinish {
            get {
                return ResourceManager.GetString("Report_DiscoverFinish", resourceCulture);
            }
        }
        
        internal static string Report_DiscoverOK {
            get {
                return ResourceManager.GetString("Report_DiscoverOK", resourceCulture);
            }
        }
        
        internal static string Report_DiscoverStart {
            get {
                return ResourceManager.GetString("Report_DiscoverStart", resourceCulture);
            }
        }
        
        internal static string Report_FileCopy {
            get {
                return ResourceManager.GetString("Report_FileCopy", resourceCulture);
            }
        }
        
        internal static string Report_FinishSuccess {
            get {
                return ResourceManager.GetString("Report_FinishSuccess", resourceCulture);
            }
        }
        
        internal static string Report_FinishWithWarning {
            get {
                return ResourceManager.GetString("Report_FinishWithWarning", resourceCulture);
            }
        }
        
        internal static string Report_InstallationFailed {
            get {
                return ResourceManager.GetString("Report_InstallationFailed", resourceCulture);
            }
        }
        
        internal static string Report_LogTest {
            get {
                return ResourceManager.GetString("Report_LogTest", resourceCulture);
            }
        }
        
        internal static string Report_MoveFileFailed {
            get {
                return ResourceManager.GetString("Report_MoveFileFailed", resourceCulture);
            }
        }
        
        internal static string Report_RegisterRegistry {
            get {
                return ResourceManager.GetString("Report_RegisterRegistry", resourceCulture);
            }
        }
        
        internal static string Report_RegisterService {
            get {
                return ResourceManager.GetString("Report_RegisterService", resourceCulture);
            }
        }
        
        internal static string Report_RegisterStartup {
            get {
                return ResourceManager.GetString("Report_RegisterStartup", resourceCulture);
            }
        }
        
        internal static string Report_RegisterUninstallEntry {
            get {
                return ResourceManager.GetString("Report_RegisterUninstallEntry", resourceCulture);
            }
        }
        
        internal static string Report_StatusTest {
            get {
                return ResourceManager.GetString("Report_StatusTest", resourceCulture);
            }
        }
        
        internal static string Report_TestError {
            get {
                return ResourceManager.GetString("Report_TestError", resourceCulture);
            }
        }
        
        internal static string Report_TestOK {
            get {
                return ResourceManager.GetString("Report_TestOK", resourceCulture);
            }
        }
        
        internal static string Report_TestSkip {
            get {
                return ResourceManager.GetString("Report_TestSkip", resourceCulture);
            }
        }
        
        internal static string Report_TestStart {
            get {
                return ResourceManager.GetString("Report_TestStart", resourceCulture);
            }
        }
        
        internal static string Report_To {
            get {
                return ResourceManager.GetString("Report_To", resourceCulture);
            }
        }
        
        internal static string Report_UninstallationSuccessful {
            get {
                return ResourceManager.GetString("Report_UninstallationSuccessful", resourceCulture);
            }
        }
        
        internal static string Report_UnresisterRegistry {
            get {
                return ResourceManager.GetString("Report_UnresisterRegistry", resourceCulture);
            }
        }
        
        internal static string Report_UnresisterService {
            get {
                return ResourceManager.GetString("Report_UnresisterService", resourceCulture);
            }
        }
        
        internal static string TipInfo_CheckDeviceNetwork {
            get {
                return ResourceManager.GetString("TipInfo_CheckDeviceNetwork", resourceCulture);
            }
        }
        
        internal static string TipInfo_CheckEmailServer {
            get {
                return ResourceManager.GetString("TipInfo_CheckEmailServer", resourceCulture);
            }
        }
        
        internal static string TipInfo_CheckSerialNumber {
            get {
                return ResourceManager.GetString("TipInfo_CheckSerialNumber", resourceCulture);
            }
        }
        
        internal static string TipInfo_CheckIP {
            get {
                return ResourceManager.GetString("TipInfo_CheckIP", resourceCulture);
            }
        }
        
        internal static string TipInfo_CheckMAC {
            get {
                return ResourceManager.GetString("TipInfo_CheckMAC", resourceCulture);
            }
        }
        
        internal static string TipInfo_CheckModelName {
            get {
                return ResourceManager.GetString("TipInfo_CheckModelName", resourceCulture);
            }
        }
        
        internal static string TipInfo_MakeSureStorage {
            get {
                return ResourceManager.GetString("TipInfo_MakeSureStorage", resourceCulture);
            }
        }
        
        internal static string TipInfo_SMTPSettings {
            get {
                return ResourceManager.GetString("TipInfo_SMTPSettings", resourceCulture);
            }
        }
        
        internal static string Report_UsbCommunicationTest {
            get {
                return ResourceManager.GetString("Report_UsbCommunicationTest", resourceCulture);
            }
        }
        
        internal static string Report_SnmpCommunicationTest {
            get {
                return ResourceManager.GetString("Report_SnmpCommunicationTest", resourceCulture);
            }
        }
        
        internal static string Error_InvalidSection {
            get {
                return ResourceManager.GetString("Error_InvalidSection", resourceCulture);
            }
        }
        
        internal static string Error_DuplicateSection {
            get {
                return ResourceManager.GetString("Error_DuplicateSection", resourceCulture);
            }
        }
        
        internal static string Error_InvalidKey {
            get {
                return ResourceManager.GetString("Error_InvalidKey", resourceCulture);
            }
        }
        
        internal static string Error_DuplicateKey {
            get {
                return ResourceManager.GetString("Error_DuplicateKey", resourceCulture);
            }
        }
        
        internal static string Error_ProxyFileNotFound {
            get {
                return ResourceManager.GetString("Error_ProxyFileNotFound", resourceCulture);
            }
        }
        
        internal static string Error_FileNotFound {
            get {
                return ResourceManager.GetString("Error_FileNotFound", resourceCulture);
            }
        }
        
        internal static string Error_InvalidIPAddress {
            get {
                return ResourceManager.GetString("Error_InvalidIPAddress", resourceCulture);
            }
        }
        
        internal static string Error_SpecKeyDES {
            get {
                return ResourceManager.GetString("Error_SpecKeyDES", resourceCulture);
            }
        }
        
        internal static string Error_Internal {
            get {
                return ResourceManager.GetString("Error_Internal", resourceCulture);
            }
        }
        
        internal static string TipInfo_InvalidSection {
            get {
                return ResourceManager.GetString("TipInfo_InvalidSection", resourceCulture);
            }
        }
        
        internal static string TipInfo_InvalidKey {
            get {
                return ResourceManager.GetString("TipInfo_InvalidKey", resourceCulture);
            }
        }
        
        internal static string TipInfo_DuplicateSection {
            get {
                return ResourceManager.GetString("TipInfo_DuplicateSection", resourceCulture);
            }
        }
        
        internal static string TipInfo_DuplicateKey {
            get {
                return ResourceManager.GetString("TipInfo_DuplicateKey", resourceCulture);
            }
        }
        
        internal static string TipInfo_DefaultSetup {
            get {
                return ResourceManager.GetString("TipInfo_DefaultSetup", resourceCulture);
            }
        }
        
        internal static string TipInfo_ErrorCode {
            get {
                return ResourceManager.GetString("TipInfo_ErrorCode", resourceCulture);
            }
        }
    }
}
