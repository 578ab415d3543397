/*
 * Defines the string keys under which one device's readings and results are stored, plus the
 * integer codes and display labels for a part's state. The keys fall into groups: identity values,
 * printer-reported values, filter inputs, per-part replacement counts, remaining-life values,
 * per-part device states, per-part application results with their ended, near-ended and stopped
 * variants, and a mail-date suffix. DeviceStatusData's PJL map turns printer ids into several of
 * these keys, and its dictionary stores values under them, so changing a value here changes what
 * is stored and looked up. DevicestatusValue and DevicestatusLabelConstants share names for the
 * seven states that have a numeric code.
 */
using System;

namespace BelriRo.Utils.Function.DeviceStatus
{
    /// <summary>
    /// Holds no members of its own; callers reach the constants through the nested classes, e.g.
    /// DeviceStatusConstants.DevicestatusConstants.RomVersion. With no access modifier the outer
    /// class is internal, so the public nested classes are visible only inside this assembly.
    /// </summary>
    class DeviceStatusConstants
    {
        /// <summary>
        /// Every member is a const string, so each use is compiled into the calling code as a
        /// literal and callers must be rebuilt after a value changes. Only the lower-case s in the
        /// middle tells this name apart from the outer class.
        /// </summary>
        public class DevicestatusConstants
        {
            //
            // MIB ID area
            //
            public const String SysName = "sys_name";
            public const String Ipaddress = "ipaddress";
            public const String SysContact = "sys_contact";
            public const String SysLocation = "sys_location";
            public const String SerialNumber = "serial_number";

            //
            // PJL ID area
            //
            public const String RomVersion = "rom_version";
            /// <summary>
            /// The member name and the stored text differ here and in the next four keys
            /// (status_string, sys_modelname, ntf_groupid, ntf_maintenance, page_count), so code
            /// that reads stored data must use these constants, not names built from the member
            /// names.
            /// </summary>
            public const String Ustatuscode = "status_string";
            public const String DeviceType = "sys_modelname";
            /// <summary>
            /// Filled from the PJL NotificationGroupId value through the map in DeviceStatusData.
            /// </summary>
            public const String Brnotificationgroup = "ntf_groupid";
            /// <summary>
            /// The PJL MentenaceInfo id maps to this key in DeviceStatusData.
            /// </summary>
            public const String Notifybrmaintenance = "ntf_maintenance";
            /// <summary>
            /// Fed from the PJL TotalPageCount id.
            /// </summary>
            public const String TotalPageCount = "page_count";

            //
            // 以下、apl:
            // deviceStatus filter api 入力エリア
            //
            public const string TmpStatusString = "tmp_status_string";
            /// <summary>
            /// These copies of the status string and the IP address have keys of their own, so they
            /// can sit in the same dictionary as status_string and ipaddress without replacing
            /// those values.
            /// </summary>
            public const string TmpIpaddress = "tmp_ipaddress";

            /// <summary>
            /// In DeviceStatusData both the generic and the black toner/ink replace-count PJL ids
            /// map to this one key; if both are stored, Set keeps whichever is written later.
            /// </summary>
            public const String BkTonerInkReplaceCount = "inktoner_bk_replacecount";
            public const String CTonerInkReplaceCount = "inktoner_c_replacecount";
            public const String MTonerInkReplaceCount = "inktoner_m_replacecount";
            public const String YTonerInkReplaceCount = "inktoner_y_replacecount";
            /// <summary>
            /// Drum counts come as one whole-drum key plus one key for each colour; the PJL map in
            /// DeviceStatusData feeds none of the drum keys.
            /// </summary>
            public const String DrumUnitReplaceCount = "drum_replacecount";
            public const String DrumUnitBkReplaceCount = "drum_bk_replacecount";
            public const String DrumUnitCReplaceCount = "drum_c_replacecount";
            public const String DrumUnitMReplaceCount = "drum_m_replacecount";
            public const String DrumUnitYReplaceCount = "drum_y_replacecount";
            public const String BeltReplaceCount = "belt_replacecount";
            public const String FuserReplaceCount = "fuser_replacecount";
            public const String LaserReplaceCount = "laser_replacecount";
            public const String WasteboxReplaceCount = "wastebox_replacecount";
            /// <summary>
            /// The PJL map sends the PaperFeedingKit1 to 5 and Mp replace counts to these six pfkit
            /// keys.
            /// </summary>
            public const String Pfkit1ReplaceCount = "pfkit1_replacecount";
            public const String Pfkit2ReplaceCount = "pfkit2_replacecount";
            public const String Pfkit3ReplaceCount = "pfkit3_replacecount";
            public const String Pfkit4ReplaceCount = "pfkit4_replacecount";
            public const String Pfkit5ReplaceCount = "pfkit5_replacecount";
            public const String PfkimpReplaceCount = "pfkimp_replacecount";


            //
            // remaining expression
            //
            public const string InktonerBkRemain = "inktoner_bk_remain";
            /// <summary>
            /// Remaining-life keys cover the same parts as the replace counts, plus
            /// developer_remain, which has no replace-count key.
            /// </summary>
            public const string InktonerCRemain = "inktoner_c_remain";
            public const string InktonerMRemain = "inktoner_m_remain";
            public const string InktonerYRemain = "inktoner_y_remain";
            public const string DrumRemain = "drum_remain";
            public const string DrumBkRemain = "drum_bk_remain";
            public const string DrumCRemain = "drum_c_remain";
            public const string DrumMRemain = "drum_m_remain";
            public const string DrumYRemain = "drum_y_remain";
            public const string BeltRemain = "belt_remain";
            public const string WasteboxRemain = "wastebox_remain";
            public const string FuserRemain = "fuser_remain";
            public const string LaserRemain = "laser_remain";
            public const string Pfkit1Remain = "pfkit1_remain";
            public const string Pfkit2Remain = "pfkit2_remain";
            public const string Pfkit3Remain = "pfkit3_remain";
            public const string Pfkit4Remain = "pfkit4_remain";
            public const string Pfkit5Remain = "pfkit5_remain";
            public const string PfkitmpRemain = "pfkitmp_remain";
            public const string DeveloperRemain = "developer_remain";


            //
            // devicestatus expression
            //
            public const string InktonerBkDevicestatus = "inktoner_bk_devicestatus";
            /// <summary>
            /// There is one device-state key for each remaining-life key, plus the extra
            /// wastebox_alert_devicestatus.
            /// </summary>
            public const string InktonerCDevicestatus = "inktoner_c_devicestatus";
            public const string InktonerMDevicestatus = "inktoner_m_devicestatus";
            public const string InktonerYDevicestatus = "inktoner_y_devicestatus";
            public const string DrumDevicestatus = "drum_devicestatus";
            public const string DrumBkDevicestatus = "drum_bk_devicestatus";
            public const string DrumCDevicestatus = "drum_c_devicestatus";
            public const string DrumMDevicestatus = "drum_m_devicestatus";
            public const string DrumYDevicestatus = "drum_y_devicestatus";
            public const string BeltDevicestatus = "belt_devicestatus";
            public const string WasteboxAlertDevicestatus = "wastebox_alert_devicestatus";
            public const string WasteboxDevicestatus = "wastebox_devicestatus";
            public const string FuserDevicestatus = "fuser_devicestatus";
            public const string LaserDevicestatus = "laser_devicestatus";
            public const string Pfkit1Devicestatus = "pfkit1_devicestatus";
            public const string Pfkit2Devicestatus = "pfkit2_devicestatus";
            public const string Pfkit3Devicestatus = "pfkit3_devicestatus";
            public const string Pfkit4Devicestatus = "pfkit4_devicestatus";
            public const string Pfkit5Devicestatus = "pfkit5_devicestatus";
            public const string PfkitmpDevicestatus = "pfkitmp_devicestatus";
            public const string DeveloperDevicestatus = "developer_devicestatus";


            //
            // Execution result
            //
            public const string ApplicationStatusSuffixName = "appstatus";

            /// <summary>
            /// Each per-part result key is the part stem joined by an underscore to
            /// ApplicationStatusSuffixName ("appstatus"), e.g. "drum" gives "drum_appstatus".
            /// </summary>
            public const string DrumAppstatus = "drum_appstatus";
            public const string DrumBkAppstatus = "drum_bk_appstatus";
            public const string DrumCAppstatus = "drum_c_appstatus";
            public const string DrumMAppstatus = "drum_m_appstatus";
            public const string DrumYAppstatus = "drum_y_appstatus";

            /// <summary>
            /// Drum results have ended and stopped variants and no near-ended one; toner, belt,
            /// wastebox and developer have near-ended and ended instead.
            /// </summary>
            public const string DrumAppstatusEnded = "drum_appstatus_ended";
            public const string DrumBkAppstatusEnded = "drum_bk_appstatus_ended";
            public const string DrumCAppstatusEnded = "drum_c_appstatus_ended";
            public const string DrumMAppstatusEnded = "drum_m_appstatus_ended";
            public const string DrumYAppstatusEnded = "drum_y_appstatus_ended";
            public const string DrumAppstatusStopped = "drum_appstatus_stopped";
            public const string DrumBkAppstatusStopped = "drum_bk_appstatus_stopped";
            public const string DrumCAppstatusStopped = "drum_c_appstatus_stopped";
            public const string DrumMAppstatusStopped = "drum_m_appstatus_stopped";
            public const string DrumYAppstatusStopped = "drum_y_appstatus_stopped";

            /// <summary>
            /// Stock counts exist only for the four per-colour drums, not for the whole-drum key.
            /// </summary>
            public const string DrumBkStockcount = "drum_bk_stockcount";
            public const string DrumCStockcount = "drum_c_stockcount";
            public const string DrumMStockcount = "drum_m_stockcount";
            public const string DrumYStockcount = "drum_y_stockcount";

            public const string InktonerBkAppstatus = "inktoner_bk_appstatus";
            public const string InktonerCAppstatus = "inktoner_c_appstatus";
            public const string InktonerMAppstatus = "inktoner_m_appstatus";
            public const string InktonerYAppstatus = "inktoner_y_appstatus";
            public const string BeltAppstatus = "belt_appstatus";
            public const string WasteboxAppstatus = "wastebox_appstatus";
            public const string FuserAppstatus = "fuser_appstatus";
            public const string LaserAppstatus = "laser_appstatus";
            public const string Pfkit1Appstatus = "pfkit1_appstatus";
            public const string Pfkit2Appstatus = "pfkit2_appstatus";
            public const string Pfkit3Appstatus = "pfkit3_appstatus";
            public const string Pfkit4Appstatus = "pfkit4_appstatus";
            public const string Pfkit5Appstatus = "pfkit5_appstatus";
            public const string PfkitmpAppstatus = "pfkitmp_appstatus";
            public const string DeveloperAppstatus = "developer_appstatus";

            public const string InktonerBkAppstatusNearEnded = "inktoner_bk_appstatus_near_ended";
            public const string InktonerCAppstatusNearEnded = "inktoner_c_appstatus_near_ended";
            public const string InktonerMAppstatusNearEnded = "inktoner_m_appstatus_near_ended";
            public const string InktonerYAppstatusNearEnded = "inktoner_y_appstatus_near_ended";

            public const string InktonerBkAppstatusEnded = "inktoner_bk_appstatus_ended";
            public const string InktonerCAppstatusEnded = "inktoner_c_appstatus_ended";
            public const string InktonerMAppstatusEnded = "inktoner_m_appstatus_ended";
            public const string InktonerYAppstatusEnded = "inktoner_y_appstatus_ended";



            public const string BeltAppstatusNearEnded = "belt_appstatus_near_ended";           
            public const string BeltAppstatusEnded = "belt_appstatus_ended";

            public const string WasteboxAppstatusNearEnded = "wastebox_appstatus_near_ended";
            public const string WasteboxAppstatusEnded = "wastebox_appstatus_ended";
            /// <summary>
            /// The wastetank keys have no matching remain, replace-count or device-state key in
            /// this class, unlike the wastebox keys above.
            /// </summary>
            public const string WastetankAppstatusNearEnded = "wastetank_appstatus_near_ended";
            public const string WastetankAppstatusEnded = "wastetank_appstatus_ended";

            /// <summary>
            /// Fuser, laser and the pfkit parts have only an ended variant.
            /// </summary>
            public const string FuserAppstatusEnded = "fuser_appstatus_ended";
            public const string LaserAppstatusEnded = "laser_appstatus_ended";
            public const string Pfkit1AppstatusEnded = "pfkit1_appstatus_ended";
            public const string Pfkit2AppstatusEnded = "pfkit2_appstatus_ended";
            public const string Pfkit3AppstatusEnded = "pfkit3_appstatus_ended";
            public const string Pfkit4AppstatusEnded = "pfkit4_appstatus_ended";
            public const string Pfkit5AppstatusEnded = "pfkit5_appstatus_ended";
            public const string PfkitmpAppstatusEnded = "pfkitmp_appstatus_ended";

            public const string DeveloperAppstatusNearEnded = "developer_appstatus_near_ended";
            public const string DeveloperAppstatusEnded = "developer_appstatus_ended";

            /// <summary>
            /// These result keys are not tied to one part, and their stored text differs from the
            /// member names in places, so refer to the constants rather than retyping the strings.
            /// </summary>
            public const string ConsumableWarningUserRepairableAppstatus = "consumable_warning_user_repairable_appstatus";            
            public const string ConsumableErrorUserRepairableAppstatus = "consumable_error_user_repairable_appstatus";            
            public const string ConsumableWarningRequiresServiceEngineerAppstatus = "consumable_warning_requrires_service_engineer_appstatus";            
            public const string ConsumableErrorRequiresServiceEngineerAppstatus = "consumable_error_requrires_service_engineer_appstatus";            
            public const string CoverOpenAppstatus = "cover_open_appstatus";            
            public const string PaperJamsAppstatus = "paper_jams_appstatus";            
            public const string MemoryErrorsAppstatus = "memory_errors_appstatus";            
            public const string PaperInputErrorsAppstatus = "paper_input_erros_appstatus";            
            public const string PaperOutputErrorsAppstatus = "paper_output_erros_appstatus";            
            public const string InstallationErrorsAppstatus = "installation_errors_appstatus";
            public const string HardwareMechanicalErrorsAppstatus = "hardware_mechanical_errors_appstatus";
            public const string MiscellaneousErrorsAppstatus = "miscellaneous_errors_appstatus";


            //
            // E-mail filter
            //
            public const string DateOfSendMailSuffix = "_sendmail_date";
        }

        /// <summary>
        /// Integer codes for a part's state run from 1 to 7 with no zero member, so 0 or any value
        /// above 7 matches none of them.
        /// </summary>
        public class DevicestatusValue
        {
            public const Int32 Stable = 1;
            public const Int32 NearEnded = 2;
            public const Int32 Ended = 3;
            public const Int32 NoUnit = 4;
            public const Int32 EmptyWarning = 5;
            public const Int32 Stopped = 6;
            public const Int32 RemainingLifeErrorWarning = 7;
        }

        /// <summary>
        /// Display text for each state; the first seven labels share names with DevicestatusValue,
        /// while Error and Unknown have no integer code there.
        /// </summary>
        public class DevicestatusLabelConstants
        {
            public const string Stable = "stable";
            public const string NearEnded = "near ended";
            public const string Ended = "ended";
            public const string NoUnit = "no unit";
            public const string EmptyWarning = "empty(warning)";
            public const string Stopped = "stopped";
            public const string RemainingLifeErrorWarning = "remaining life error(warning)";
            public const string Error = "error";
            public const string Unknown = "unknown";
        }

    }
}
