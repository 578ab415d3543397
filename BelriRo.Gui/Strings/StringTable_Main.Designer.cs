namespace BelriRo.Gui.Strings {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class StringTable_Main {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StringTable_Main() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BelriRo.Gui.Strings.StringTable_Main", typeof(StringTable_Main).Assembly);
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
        
        internal static string AgentStatus_ConnectionError {
            get {
                return ResourceManager.GetString("AgentStatus_ConnectionError", resourceCulture);
            }
        }
        
        internal static string AgentStatus_OK {
            get {
                return ResourceManager.GetString("AgentStatus_OK", resourceCulture);
            }
        }
        
        internal static string AuthType_None {
            get {
                return ResourceManager.GetString("AuthType_None", resourceCulture);
            }
        }
        
        internal static string AuthType_SMTP {
            get {
                return ResourceManager.GetString("AuthType_SMTP", resourceCulture);
            }
        }
        
        internal static string AuthenticationMethod_MD5 {
            get {
                return ResourceManager.GetString("AuthenticationMethod_MD5", resourceCulture);
            }
        }
        
        internal static string AuthenticationMethod_SHA1 {
            get {
                return ResourceManager.GetString("AuthenticationMethod_SHA1", resourceCulture);
            }
        }
        
        internal static string DeviceStatus_Connected {
            get {
                return ResourceManager.GetString("DeviceStatus_Connected", resourceCulture);
            }
        }
        
        internal static string DeviceStatus_ConnectionError {
            get {
                return ResourceManager.GetString("DeviceStatus_ConnectionError", resourceCulture);
            }
        }
        
        internal static string DeviceStatus_DiscoverTarget {
            get {
                return ResourceManager.GetString("DeviceStatus_DiscoverTarget", resourceCulture);
            }
        }
        
        internal static string DeviceType_USB {
            get {
                return ResourceManager.GetString("DeviceType_USB", resourceCulture);
            }
        }
        
        internal static string DeviceType_Unknown {
            get {
                return ResourceManager.GetString("DeviceType_Unknown", resourceCulture);
            }
        }
        
        internal static string DlgFilter_AllFiles {
            get {
                return ResourceManager.GetString("DlgFilter_AllFiles", resourceCulture);
            }
        }
        
        internal static string DlgFilter_INIFiles {
            get {
                return ResourceManager.GetString("DlgFilter_INIFiles", resourceCulture);
            }
        }
        
        internal static string DlgTitle_ExportINIFile {
            get {
                return ResourceManager.GetString("DlgTitle_ExportINIFile", resourceCulture);
            }
        }
        
        internal static string DlgTitle_ImportINIFile {
            get {
                return ResourceManager.GetString("DlgTitle_ImportINIFile", resourceCulture);
            }
        }
        
        internal static string EmailAddress_Many {
            get {
                return ResourceManager.GetString("EmailAddress_Many", resourceCulture);
            }
        }
        
        internal static string EmailAddress_Single {
            get {
                return ResourceManager.GetString("EmailAddress_Single", resourceCulture);
            }
        }
        
        internal static string EncryType_SSL {
            get {
                return ResourceManager.GetString("EncryType_SSL", resourceCulture);
            }
        }
        
        internal static string EncryType_TLS {
            get {
                return ResourceManager.GetString("EncryType_TLS", resourceCulture);
            }
        }
        
        internal static string ErrorTip_MacFormat {
            get {
                return ResourceManager.GetString("ErrorTip_MacFormat", resourceCulture);
            }
        }
        
        internal static string ErrorTip_MacInput {
            get {
                return ResourceManager.GetString("ErrorTip_MacInput", resourceCulture);
            }
        }
        
        internal static string Error_DevLogEmailFromNotSet {
            get {
                return ResourceManager.GetString("Error_DevLogEmailFromNotSet", resourceCulture);
            }
        }
        
        internal static string Error_DevStatusEmailFromNotSet {
            get {
                return ResourceManager.GetString("Error_DevStatusEmailFromNotSet", resourceCulture);
            }
        }
        
        internal static string Error_DuplicateEmail {
            get {
                return ResourceManager.GetString("Error_DuplicateEmail", resourceCulture);
            }
        }
        
        internal static string Error_DuplicateHost_IP {
            get {
                return ResourceManager.GetString("Error_DuplicateHost_IP", resourceCulture);
            }
        }
        
        internal static string Error_DuplicateIP {
            get {
                return ResourceManager.GetString("Error_DuplicateIP", resourceCulture);
            }
        }
        
        internal static string Error_DuplicateIPAddress {
            get {
                return ResourceManager.GetString("Error_DuplicateIPAddress", resourceCulture);
            }
        }
        
        internal static string Error_DuplicateKey {
            get {
                return ResourceManager.GetString("Error_DuplicateKey", resourceCulture);
            }
        }
        
        internal static string Error_DuplicateMac {
            get {
                return ResourceManager.GetString("Error_DuplicateMac", resourceCulture);
            }
        }
        
        internal static string Error_DuplicateModel {
            get {
                return ResourceManager.GetString("Error_DuplicateModel", resourceCulture);
            }
        }
        
        internal static string Error_DuplicateProfileName {
            get {
                return ResourceManager.GetString("Error_DuplicateProfileName", resourceCulture);
            }
        }
        
        internal static string Error_DuplicateSchedule {
            get {
                return ResourceManager.GetString("Error_DuplicateSchedule", resourceCulture);
            }
        }
        
        internal static string Error_DuplicateSection {
            get {
                return ResourceManager.GetString("Error_DuplicateSection", resourceCulture);
            }
        }
        
        internal static string Error_DuplicateSerial {
            get {
                return ResourceManager.GetString("Error_DuplicateSerial", resourceCulture);
            }
        }
        
        internal static string Error_EmailTooShort {
            get {
                return ResourceManager.GetString("Error_EmailTooShort", resourceCulture);
            }
        }
        
        internal static string Error_FileNotFound {
            get {
                return ResourceManager.GetString("Error_FileNotFound", resourceCulture);
            }
        }
        
        internal static string Error_IncludeInvalidEmail {
            get {
                return ResourceManager.GetString("Error_IncludeInvalidEmail", resourceCulture);
            }
        }
        
        internal static string Error_IncorrectMac {
            get {
                return ResourceManager.GetString("Error_IncorrectMac", resourceCulture);
            }
        }
        
        internal static string Error_Internal {
            get {
                return ResourceManager.GetString("Error_Internal", resourceCulture);
            }
        }
        
        internal static string Error_InvalidCommName {
            get {
                return ResourceManager.GetString("Error_InvalidCommName", resourceCulture);
            }
        }
        
        internal static string Error_InvalidEmail {
            get {
                return ResourceManager.GetString("Error_InvalidEmail", resourceCulture);
            }
        }
        
        internal static string Error_InvalidHost_IP {
            get {
                return ResourceManager.GetString("Error_InvalidHost_IP", resourceCulture);
            }
        }
        
        internal static string Error_InvalidIP {
            get {
                return ResourceManager.GetString("Error_InvalidIP", resourceCulture);
            }
        }
        
        internal static string Error_InvalidIPAddress {
            get {
                return ResourceManager.GetString("Error_InvalidIPAddress", resourceCulture);
            }
        }
        
        internal static string Error_InvalidIPRange {
            get {
                return ResourceManager.GetString("Error_InvalidIPRange", resourceCulture);
            }
        }
        
        internal static string Error_InvalidKey {
            get {
                return ResourceManager.GetString("Error_InvalidKey", resourceCulture);
            }
        }
        
        internal static string Error_InvalidModel {
            get {
                return ResourceManager.GetString("Error_InvalidModel", resourceCulture);
            }
        }
        
        internal static string Error_InvalidPort {
            get {
                return ResourceManager.GetString("Error_InvalidPort", resourceCulture);
            }
        }
        
        internal static string Error_InvalidSection {
            get {
                return ResourceManager.GetString("Error_InvalidSection", resourceCulture);
            }
        }
        
        internal static string Error_InvalidSerial {
            get {
                return ResourceManager.GetString("Error_InvalidSerial", resourceCulture);
            }
        }
        
        internal static string Error_ListFileNotRead {
            get {
                return ResourceManager.GetString("Error_ListFileNotRead", resourceCulture);
            }
        }
        
        internal static string Error_NoDeviceFound {
            get {
                return ResourceManager.GetString("Error_NoDeviceFound", resourceCulture);
            }
        }
        
        internal static string Error_NoDeviceMonitor {
            get {
                return ResourceManager.GetString("Error_NoDeviceMonitor", resourceCulture);
            }
        }
        
        internal static string Error_NoDiscoveredDevice {
            get {
                return ResourceManager.GetString("Error_NoDiscoveredDevice", resourceCulture);
            }
        }
        
        internal static string Error_NoEmailAddress {
            get {
                return ResourceManager.GetString("Error_NoEmailAddress", resourceCulture);
            }
        }
        
        internal static string Error_NoErrorTypes {
            get {
                return ResourceManager.GetString("Error_NoErrorTypes", resourceCulture);
            }
        }
        
        internal static string Error_NoMonitorDevice {
            get {
                return ResourceManager.GetString("Error_NoMonitorDevice", resourceCulture);
            }
        }
        
        internal static string Error_NoValidDataInFile {
            get {
                return ResourceManager.GetString("Error_NoValidDataInFile", resourceCulture);
            }
        }
        
        internal static string Error_NotAccessLogFolder {
            get {
                return ResourceManager.GetString("Error_NotAccessLogFolder", resourceCulture);
            }
        }
        
        internal static string Error_PasswordIncorrect {
            get {
                return ResourceManager.GetString("Error_PasswordIncorrect", resourceCulture);
            }
        }
        
        internal static string Error_PasswordIsBlank {
            get {
                return ResourceManager.GetString("Error_PasswordIsBlank", resourceCulture);
            }
        }
        
        internal static string Error_PasswordNotAccepted {
            get {
                return ResourceManager.GetString("Error_PasswordNotAccepted", resourceCulture);
            }
        }
        
        internal static string Error_ProfileNameTooShort {
            get {
                return ResourceManager.GetString("Error_ProfileNameTooShort", resourceCulture);
            }
        }
        
        internal static string Error_ProxyFileNotFound {
            get {
                return ResourceManager.GetString("Error_ProxyFileNotFound", resourceCulture);
            }
        }
        
        internal static string Error_SMTPPWNotMatch {
            get {
                return ResourceManager.GetString("Error_SMTPPWNotMatch", resourceCulture);
            }
        }
        
        internal static string Error_SaveINIFailed {
            get {
                return ResourceManager.GetString("Error_SaveINIFailed", resourceCulture);
            }
        }
        
        internal static string Error_ServerNameTooShort {
            get {
                return ResourceManager.GetString("Error_ServerNameTooShort", resourceCulture);
            }
        }
        
        internal static string Error_ServerPortTooShort {
            get {
                return ResourceManager.GetString("Error_ServerPortTooShort", resourceCulture);
            }
        }
        
        internal static string Error_ServiceError {
            get {
                return ResourceManager.GetString("Error_ServiceError", resourceCulture);
            }
        }
        
        internal static string Error_SnmpV3ContextName {
            get {
                return ResourceManager.GetString("Error_SnmpV3ContextName", resourceCulture);
            }
        }
        
        internal static string Error_SnmpV3Key {
            get {
                return ResourceManager.GetString("Error_SnmpV3Key", resourceCulture);
            }
        }
        
        internal static string Error_SnmpV3Password {
            get {
                return ResourceManager.GetString("Error_SnmpV3Password", resourceCulture);
            }
        }
        
        internal static string Error_SnmpV3UserName {
            get {
                return ResourceManager.GetString("Error_SnmpV3UserName", resourceCulture);
            }
        }
        
        internal static string Error_SpecKeyDES {
            get {
                return ResourceManager.GetString("Error_SpecKeyDES", resourceCulture);
            }
        }
        
        internal static string Error_TaskRunning {
            get {
                return ResourceManager.GetString("Error_TaskRunning", resourceCulture);
            }
        }
        
        internal static string FormTitle_AddIP {
            get {
                return ResourceManager.GetString("FormTitle_AddIP", resourceCulture);
            }
        }
        
        internal static string FormTitle_AddMac {
            get {
                return ResourceManager.GetString("FormTitle_AddMac", resourceCulture);
            }
        }
        
        internal static string FormTitle_AddModel {
            get {
                return ResourceManager.GetString("FormTitle_AddModel", resourceCulture);
            }
        }
        
        internal static string FormTitle_AddSerial {
            get {
                return ResourceManager.GetString("FormTitle_AddSerial", resourceCulture);
            }
        }
        
        internal static string FormTitle_AgentSetting {
            get {
                return ResourceManager.GetString("FormTitle_AgentSetting", resourceCulture);
            }
        }
        
        internal static string FormTitle_EditIP {
            get {
                return ResourceManager.GetString("FormTitle_EditIP", resourceCulture);
            }
        }
        
        internal static string FormTitle_EditMac {
            get {
                return ResourceManager.GetString("FormTitle_EditMac", resourceCulture);
            }
        }
        
        internal static string FormTitle_EditModel {
            get {
                return ResourceManager.GetString("FormTitle_EditModel", resourceCulture);
            }
        }
        
        internal static string FormTitle_EditSerial {
            get {
                return ResourceManager.GetString("FormTitle_EditSerial", resourceCulture);
            }
        }
        
        internal static string FormTitle_SMTPSettings {
            get {
                return ResourceManager.GetString("FormTitle_SMTPSettings", resourceCulture);
            }
        }
        
        internal static string LabelText_label1_InputIP {
            get {
                return ResourceManager.GetString("LabelText_label1_InputIP", resourceCulture);
            }
        }
        
        internal static string LabelText_label1_InputMac {
            get {
                return ResourceManager.GetString("LabelText_label1_InputMac", resourceCulture);
            }
        }
        
        internal static string LabelText_label1_InputModel {
            get {
                return ResourceManager.GetString("LabelText_label1_InputModel", resourceCulture);
            }
        }
        
        internal static string LabelText_label1_InputSerial {
            get {
                return ResourceManager.GetString("LabelText_label1_InputSerial", resourceCulture);
            }
        }
        
        internal static string LabelTitle_AgentAddress {
            get {
                return ResourceManager.GetString("LabelTitle_AgentAddress", resourceCulture);
            }
        }
        
        internal static string Language_Brazil {
            get {
                return ResourceManager.GetString("Language_Brazil", resourceCulture);
            }
        }
        
        internal static string Language_Danish {
            get {
                return ResourceManager.GetString("Language_Danish", resourceCulture);
            }
        }
        
        internal static string Language_Dutch {
            get {
                return ResourceManager.GetString("Language_Dutch", resourceCulture);
            }
        }
        
        internal static string Language_English {
            get {
                return ResourceManager.GetString("Language_English", resourceCulture);
            }
        }
        
        internal static string Language_Finnish {
            get {
                return ResourceManager.GetString("Language_Finnish", resourceCulture);
            }
        }
        
        internal static string Language_French {
            get {
                return ResourceManager.GetString("Language_French", resourceCulture);
            }
        }
        
        internal static string Language_German {
            get {
                return ResourceManager.GetString("Language_German", resourceCulture);
            }
        }
        
        internal static string Language_Italian {
            get {
                return ResourceManager.GetString("Language_Italian", resourceCulture);
            }
        }
        
        internal static string Language_Japanese {
            get {
                return ResourceManager.GetString("Language_Japanese", resourceCulture);
            }
        }
        
        internal static string Language_Norwegian {
            get {
                return ResourceManager.GetString("Language_Norwegian", resourceCulture);
            }
        }
        
        internal static string Language_Portuguese {
            get {
                return ResourceManager.GetString("Language_Portuguese", resourceCulture);
            }
        }
        
        internal static string Language_Russian {
            get {
                return ResourceManager.GetString("Language_Russian", resourceCulture);
            }
        }
        
        internal static string Language_SimpleChinese {
            get {
                return ResourceManager.GetString("Language_SimpleChinese", resourceCulture);
            }
        }
        
        internal static string Language_Spanish {
            get {
                return ResourceManager.GetString("Language_Spanish", resourceCulture);
            }
        }
        
        internal static string Language_Swedish {
            get {
                return ResourceManager.GetString("Language_Swedish", resourceCulture);
            }
        }
        
        internal static string LogInfo_ConsumablesMeter {
            get {
                return ResourceManager.GetString("LogInfo_ConsumablesMeter", resourceCulture);
            }
        }
        
        internal static string LogInfo_Consumables_ReplaceCount {
            get {
                return ResourceManager.GetString("LogInfo_Consumables_ReplaceCount", resourceCulture);
            }
        }
        
        internal static string LogInfo_ErrorHist {
            get {
                return ResourceManager.GetString("LogInfo_ErrorHist", resourceCulture);
            }
        }
        
        internal static string LogInfo_JamCount {
            get {
                return ResourceManager.GetString("LogInfo_JamCount", resourceCulture);
            }
        }
        
        internal static string LogInfo_PaperJams {
            get {
                return ResourceManager.GetString("LogInfo_PaperJams", resourceCulture);
            }
        }
        
        internal static string LogInfo_Status {
            get {
                return ResourceManager.GetString("LogInfo_Status", resourceCulture);
            }
        }
        
        internal static string LogSchedule_Every {
            get {
                return ResourceManager.GetString("LogSchedule_Every", resourceCulture);
            }
        }
        
        internal static string LogSchedule_Every2 {
            get {
                return ResourceManager.GetString("LogSchedule_Every2", resourceCulture);
            }
        }
        
        internal static string LogSchedule_EveryMonth {
            get {
                return ResourceManager.GetString("LogSchedule_EveryMonth", resourceCulture);
            }
        }
        
        internal static string LogSchedule_Everyday {
            get {
                return ResourceManager.GetString("LogSchedule_Everyday", resourceCulture);
            }
        }
        
        internal static string LogSchedule_Hours {
            get {
                return ResourceManager.GetString("LogSchedule_Hours", resourceCulture);
            }
        }
        
        internal static string SearchType_Agent {
            get {
                return ResourceManager.GetString("SearchType_Agent", resourceCulture);
            }
        }
        
        internal static string SearchType_Broadcast {
            get {
                return ResourceManager.GetString("SearchType_Broadcast", resourceCulture);
            }
        }
        
        internal static string SearchType_USB {
            get {
                return ResourceManager.GetString("SearchType_USB", resourceCulture);
            }
        }
        
        internal static string SearchType_Unicast {
            get {
                return ResourceManager.GetString("SearchType_Unicast", resourceCulture);
            }
        }
        
        internal static string StatusInfo_ConsumableErr_RSE {
            get {
                return ResourceManager.GetString("StatusInfo_ConsumableErr_RSE", resourceCulture);
            }
        }
        
        internal static string StatusInfo_ConsumableErr_UR {
            get {
                return ResourceManager.GetString("StatusInfo_ConsumableErr_UR", resourceCulture);
            }
        }
        
        internal static string StatusInfo_ConsumableWarn_RSE {
            get {
                return ResourceManager.GetString("StatusInfo_ConsumableWarn_RSE", resourceCulture);
            }
        }
        
        internal static string StatusInfo_ConsumableWarn_UR {
            get {
                return ResourceManager.GetString("StatusInfo_ConsumableWarn_UR", resourceCulture);
            }
        }
        
        internal static string StatusInfo_CoverOpen {
            get {
                return ResourceManager.GetString("StatusInfo_CoverOpen", resourceCulture);
            }
        }
        
        internal static string StatusInfo_HW_MEC_Err {
            get {
                return ResourceManager.GetString("StatusInfo_HW_MEC_Err", resourceCulture);
            }
        }
        
        internal static string StatusInfo_InstallationErr {
            get {
                return ResourceManager.GetString("StatusInfo_InstallationErr", resourceCulture);
            }
        }
        
        internal static string StatusInfo_MemoryErr {
            get {
                return ResourceManager.GetString("StatusInfo_MemoryErr", resourceCulture);
            }
        }
        
        internal static string StatusInfo_MisErr {
            get {
                return ResourceManager.GetString("StatusInfo_MisErr", resourceCulture);
            }
        }
        
        internal static string StatusInfo_PaperInputErr {
            get {
                return ResourceManager.GetString("StatusInfo_PaperInputErr", resourceCulture);
            }
        }
        
        internal static string StatusInfo_PaperJams {
            get {
                return ResourceManager.GetString("StatusInfo_PaperJams", resourceCulture);
            }
        }
        
        internal static string StatusInfo_PaperOutputErr {
            get {
                return ResourceManager.GetString("StatusInfo_PaperOutputErr", resourceCulture);
            }
        }
        
        internal static string StatusInfo_ReplaceDrum {
            get {
                return ResourceManager.GetString("StatusInfo_ReplaceDrum", resourceCulture);
            }
        }
        
        internal static string StatusInfo_ReplaceToner {
            get {
                return ResourceManager.GetString("StatusInfo_ReplaceToner", resourceCulture);
            }
        }
        
        internal static string StatusInfo_TonerLow {
            get {
                return ResourceManager.GetString("StatusInfo_TonerLow", resourceCulture);
            }
        }
        
        internal static string Status_Off {
            get {
                return ResourceManager.GetString("Status_Off", resourceCulture);
            }
        }
        
        internal static string Status_On {
            get {
                return ResourceManager.GetString("Status_On", resourceCulture);
            }
        }
        
        internal static string TestResult_Devices {
            get {
                return ResourceManager.GetString("TestResult_Devices", resourceCulture);
            }
        }
        
        internal static string TestResult_LogFileNotWritten {
            get {
                return ResourceManager.GetString("TestResult_LogFileNotWritten", resourceCulture);
            }
        }
        
        internal static string TestResult_Mail {
            get {
                return ResourceManager.GetString("TestResult_Mail", resourceCulture);
            }
        }
        
        internal static string TestResult_NoMail {
            get {
                return ResourceManager.GetString("TestResult_NoMail", resourceCulture);
            }
        }
        
        internal static string TestResult_NoProfile {
            get {
                return ResourceManager.GetString("TestResult_NoProfile", resourceCulture);
            }
        }
        
        internal static string TestResult_Running {
            get {
                return ResourceManager.GetString("TestResult_Running", resourceCulture);
            }
        }
        
        internal static string TestTitle_DeviceLog {
            get {
                return ResourceManager.GetString("TestTitle_DeviceLog", resourceCulture);
            }
        }
        
        internal static string TestTitle_DeviceStatus {
            get {
                return ResourceManager.GetString("TestTitle_DeviceStatus", resourceCulture);
            }
        }
        
        internal static string TestTitle_ProxyAgent {
            get {
                return ResourceManager.GetString("TestTitle_ProxyAgent", resourceCulture);
            }
        }
        
        internal static string TestTitle_ProxyDevices {
            get {
                return ResourceManager.GetString("TestTitle_ProxyDevices", resourceCulture);
            }
        }
        
        internal static string TipInfo_CheckService {
            get {
                return ResourceManager.GetString("TipInfo_CheckService", resourceCulture);
            }
        }
        
        internal static string TipInfo_DefaultSetup {
            get {
                return ResourceManager.GetString("TipInfo_DefaultSetup", resourceCulture);
            }
        }
        
        internal static string TipInfo_DuplicateKey {
            get {
                return ResourceManager.GetString("TipInfo_DuplicateKey", resourceCulture);
            }
        }
        
        internal static string TipInfo_DuplicateSection {
            get {
                return ResourceManager.GetString("TipInfo_DuplicateSection", resourceCulture);
            }
        }
        
        internal static string TipInfo_ErrorCode {
            get {
                return ResourceManager.GetString("TipInfo_ErrorCode", resourceCulture);
            }
        }
        
        internal static string TipInfo_InvalidKey {
            get {
                return ResourceManager.GetString("TipInfo_InvalidKey", resourceCulture);
            }
        }
        
        internal static string TipInfo_InvalidSection {
            get {
                return ResourceManager.GetString("TipInfo_InvalidSection", resourceCulture);
            }
        }
        
        internal static string TipInfo_MakeSureStorage {
            get {
                return ResourceManager.GetString("TipInfo_MakeSureStorage", resourceCulture);
            }
        }
        
        internal static string TipInfo_Menu {
            get {
                return ResourceManager.GetString("TipInfo_Menu", resourceCulture);
            }
        }
        
        internal static string TipInfo_ToContinue {
            get {
                return ResourceManager.GetString("TipInfo_ToContinue", resourceCulture);
            }
        }
        
        internal static string TipInfo_UnicastType {
            get {
                return ResourceManager.GetString("TipInfo_UnicastType", resourceCulture);
            }
        }
        
        internal static string Value_Failed {
            get {
                return ResourceManager.GetString("Value_Failed", resourceCulture);
            }
        }
        
        internal static string Warning_DeleteAgent {
            get {
                return ResourceManager.GetString("Warning_DeleteAgent", resourceCulture);
            }
        }
        
        internal static string Warning_DeleteDevice {
            get {
                return ResourceManager.GetString("Warning_DeleteDevice", resourceCulture);
            }
        }
        
        internal static string Warning_DeleteEmail {
            get {
                return ResourceManager.GetString("Warning_DeleteEmail", resourceCulture);
            }
        }
        
        internal static string Warning_DeleteIPAddress {
            get {
                return ResourceManager.GetString("Warning_DeleteIPAddress", resourceCulture);
            }
        }
        
        internal static string Warning_DeleteProfile {
            get {
                return ResourceManager.GetString("Warning_DeleteProfile", resourceCulture);
            }
        }
        
        internal static string Warning_DeleteSchedule {
            get {
                return ResourceManager.GetString("Warning_DeleteSchedule", resourceCulture);
            }
        }
        
        internal static string Warning_DevLogEmailFromNotSet {
            get {
                return ResourceManager.GetString("Warning_DevLogEmailFromNotSet", resourceCulture);
            }
        }
        
        internal static string Warning_DevStatusEmailFromNotSet {
            get {
                return ResourceManager.GetString("Warning_DevStatusEmailFromNotSet", resourceCulture);
            }
        }
        
        internal static string Warning_InvalidLinesSkipped {
            get {
                return ResourceManager.GetString("Warning_InvalidLinesSkipped", resourceCulture);
            }
        }
        
        internal static string Warning_ProxyAgentTest {
            get {
                return ResourceManager.GetString("Warning_ProxyAgentTest", resourceCulture);
            }
        }
        
        internal static string Warning_ServerNameTooShort {
            get {
                return ResourceManager.GetString("Warning_ServerNameTooShort", resourceCulture);
            }
        }
        
        internal static string Warning_TooManyDevice {
            get {
                return ResourceManager.GetString("Warning_TooManyDevice", resourceCulture);
            }
        }
        
        internal static string WeekSchedule_Friday {
            get {
                return ResourceManager.GetString("WeekSchedule_Friday", resourceCulture);
            }
        }
        
        internal static string WeekSchedule_Monday {
            get {
                return ResourceManager.GetString("WeekSchedule_Monday", resourceCulture);
            }
        }
        
        internal static string WeekSchedule_Saturday {
            get {
                return ResourceManager.GetString("WeekSchedule_Saturday", resourceCulture);
            }
        }
        
        internal static string WeekSchedule_Sunday {
            get {
                return ResourceManager.GetString("WeekSchedule_Sunday", resourceCulture);
            }
        }
        
        internal static string WeekSchedule_Thursday {
            get {
                return ResourceManager.GetString("WeekSchedule_Thursday", resourceCulture);
            }
        }
        
        internal static string WeekSchedule_Tuesday {
            get {
                return ResourceManager.GetString("WeekSchedule_Tuesday", resourceCulture);
            }
        }
        
        internal static string WeekSchedule_Wednesday {
            get {
                return ResourceManager.GetString("WeekSchedule_Wednesday", resourceCulture);
            }
        }
    }
}
