/*
 * Loads the settings file through the base parser and then adds checks across whole sections that
 * a line-by-line parse cannot make. Each property tagged with SectionNameAttribute is one INI
 * section, and the list-typed ones may appear many times in the file. After a successful base
 * load, GetFile rejects list sections holding two equal entries, EmailProfile entries sharing a
 * Name, and Threshold entries sharing any Model value. It records the error kind and the section
 * name in FileLastError and FileLastErrorItem. Because GetFileWithErrorCode calls the virtual
 * GetFile, these checks also run through that method.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BelriRo.Utils.APPLib.Ini;

namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    /// コンフィグ 統括クラス
    /// </summary>
    public class ConfigurationControl : ConfigurationControlBase
    {
        #region メンバ

        /// <summary>
        /// インストールセクション
        /// </summary>
        [SectionName("Installation")]
        public ConfigurationSectionInstallation SectionInstallation { get; set; } =
            new ConfigurationSectionInstallation();

        /// <summary>
        /// DeviceTarget セクション
        /// </summary>
        [SectionName("DeviceTarget")]
        public ConfigurationSectionDeviceTarget SectionDeviceTarget { get; set; } =
            new ConfigurationSectionDeviceTarget();

        /// <summary>
        /// DeviceTarget.IPRange セクション
        /// </summary>
        [SectionName("DeviceTarget.IPRange")]
        public List<ConfigurationTargetIpRange> SectionDeviceTargetIpRanges { get; set; } =
            new List<ConfigurationTargetIpRange>();

        /// <summary>
        /// DeviceTarget.Schedule セクション
        /// </summary>
        [SectionName("DeviceTarget.Schedule")]
        public List<ConfigurationSchedule> SectionDeviceTargetSchedule { get; set; } =
            new List<ConfigurationSchedule>();

        /// <summary>
        /// DeviceLog セクション
        /// </summary>
        [SectionName("DeviceLog")]
        public ConfigurationSectionDeviceLog SectionDeviceLog { get; set; } = new ConfigurationSectionDeviceLog();

        /// <summary>
        /// DeviceLog.Schedule セクション
        /// </summary>
        [SectionName("DeviceLog.Schedule")]
        public List<ConfigurationSchedule> SectionDeviceLogSchedule { get; set; } = new List<ConfigurationSchedule>();

        /// <summary>
        /// デバイスステータス セクション
        /// </summary>
        [SectionName("DeviceStatus")]
        public ConfigurationSectionDeviceStatus SectionDeviceStatus { get; set; } =
            new ConfigurationSectionDeviceStatus();

        /// <summary>
        /// SMTP セクション
        /// </summary>
        [SectionName("SMTPSettings")]
        public ConfigurationSectionSmtpSettings SectionSmtpSettings { get; set; } =
            new ConfigurationSectionSmtpSettings();

        /// <summary>
        /// ConnectionErrorDevice セクション
        /// </summary>
        [SectionName("ConnectionErrorDevice", true)]
        public ConfigurationSectionConnectionErrorDevice SectionConnectionErrorDevice { get; set; } =
            new ConfigurationSectionConnectionErrorDevice();

        /// <summary>
        /// Etc セクション
        /// </summary>
        [SectionName("Etc")]
        public ConfigurationSectionEtc SectionEtc { get; set; } = new ConfigurationSectionEtc();

        /// <summary>
        /// DeviceStatus.EmailProfile セクション
        /// </summary>
        [SectionName("DeviceStatus.EmailProfile")]
        public List<ConfigurationDeviceStatusEmailProfile> SectionDeviceStatusEmailProfile { get; set; } =
            new List<ConfigurationDeviceStatusEmailProfile>();

        /// <summary>
        /// DeviceStatus.Threshold セクション
        /// </summary>
        [SectionName("DeviceStatus.Threshold")]
        public List<ConfigurationSectionDeviceStatusThreshold> SectionDeviceStatusThreshold { get; set; } =
            new List<ConfigurationSectionDeviceStatusThreshold>();

        #endregion メンバ

        /// <summary>
        /// BelriRo.iniをファイルから読み込む
        /// 読込時エラー発生は ConfigurationControlBase.CheckParseIniFileError で取得する
        /// </summary>
        /// <param name="pathAndFileName">ファイルパス</param>
        /// <returns>0: 成功  -1以下: ファイルエラー</returns>
        public override int GetFile(string pathAndFileName = null)
        {
            var result = 0;
            var hashEmailProfile = new HashSet<string>();
            var hashThreshold = new HashSet<string>();
            // The base parse fills every section property first. If it fails, its own error is
            // kept, the checks below are skipped, and the base result is returned.
            result = base.GetFile(pathAndFileName);
            if (result == 0)
            {
                // Only public properties are scanned here, unlike the base section table, which
                // also includes non-public ones.
                foreach (var field in GetType().GetProperties())
                {
                    var sectionNameMember = (SectionNameAttribute) System.Attribute.GetCustomAttribute(
                        field,
                        typeof(SectionNameAttribute));

                    if (sectionNameMember != null)
                    {
                        // Single sections cannot repeat, so only List<T> sections are checked for
                        // equal entries.
                        if (IsSectionList(sectionNameMember.Name))
                        {
                            // Grouping by GetHashCode limits the Equals comparisons to entries
                            // whose hash codes match. A group with one entry cannot hold a
                            // duplicate, so it is dropped.
                            var duplicateItemList = ((IEnumerable<ConfigurationSectionBase>) GetType()
                                    .GetProperty(field.Name)
                                    .GetValue(this, null))
                                .GroupBy(s => s.GetHashCode())
                                .Where(sg => sg.Count() > 1);

                            foreach (var duplicateItem in duplicateItemList)
                            {
                                foreach (ConfigurationSectionBase stateItem in duplicateItem)
                                {
                                    // The inner loop also visits stateItem itself, so when Equals
                                    // holds for an entry against itself, a count of 2 means
                                    // another entry in the group equals it. Example: entries A, B
                                    // and C share one hash and only A equals B. A's pass counts 1
                                    // at A and 2 at B, and the method returns -1.
                                    var count = 0;
                                    foreach (ConfigurationSectionBase item in duplicateItem)
                                    {
                                        if (stateItem.Equals(item))
                                        {
                                            count++;
                                            if (count >= 2)
                                            {
                                                // Values already loaded stay in the properties; only
                                                // the return value and the error fields report the
                                                // duplicate.
                                                FileLastErrorItem = sectionNameMember.Name;
                                                FileLastError = ParseIniFileError.SameContentOfSection;
                                                return -1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Names are compared as exact strings by the HashSet default comparer, so two
                // names that differ only in case both pass.
                foreach (var item in SectionDeviceStatusEmailProfile)
                {
                    if (!hashEmailProfile.Add(item.Name))
                    {
                        FileLastError = ParseIniFileError.SameContentOfSection;
                        FileLastErrorItem = "DeviceStatus.EmailProfile";
                        result = -1;
                        return result;
                    }
                }

                foreach (var item in SectionDeviceStatusThreshold)
                {
                    // One set spans every Threshold entry, so a Model value listed twice fails
                    // whether the repeats share an entry or sit in two different entries.
                    foreach (var model in item.Model)
                    {
                        if (!hashThreshold.Add(model))
                        {
                            FileLastError = ParseIniFileError.SameContentOfSection;
                            FileLastErrorItem = "DeviceStatus.Threshold";
                            result = -1;
                            return result;
                        }
                    }
                }
            }

            // 0 here means the base load and all of the duplicate checks passed.
            return result;
        }
    }
}
