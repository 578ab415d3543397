/*
 * Holds the proxy ini settings as three sections, Installation, Proxy and Etc, each tied to its
 * section name by a SectionName attribute. Each section is created at construction, so none is
 * null before a file is read. GetFile supplies a default path and leaves the reading to the base
 * class.
 */
using System.Diagnostics.CodeAnalysis;
using BelriRo.Utils.APPLib.Ini.ConfigConstans;

namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    ///     iniファイル情報Class
    /// </summary>
    public class ConfigurationControlProxy : ConfigurationControlBase
    {
        /// <summary>
        ///  ファイル名が未指定の場合はユーザーフォルダのProxy用iniファイルを読み込む。
        /// </summary>
        public override int GetFile(string pathAndFileName = null)
        {
            // A null or empty argument becomes AppInfo.UserFolder followed by "\BelriRoProxy.ini";
            // any other path goes to the base unchanged.
            if (string.IsNullOrEmpty(pathAndFileName)) { pathAndFileName = AppInfo.UserFolder + ConstIniFile.FilePathNameProxy; }
            return base.GetFile(pathAndFileName);
        }

        [SectionName("Installation", false)]
        public ConfigurationSectionInstallationProxy SectionInstallation { get; set; } = new ConfigurationSectionInstallationProxy();
        [SectionName("Proxy", false)]
        public ConfigurationSectionProxy SectionProxy { get; set; } = new ConfigurationSectionProxy();
        [SectionName("Etc", false)]
        public ConfigurationSectionEtcProxy SectionEtc { get; set; } = new ConfigurationSectionEtcProxy();
    }
}
