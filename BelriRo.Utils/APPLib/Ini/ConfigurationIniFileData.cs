/*
 * Single shared holder for a ConfigurationControl; Control stays null until something sets it.
 */
namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    /// 最終保存後の設定値クラスシングルトン
    /// </summary>
    public class ConfigurationIniFileData
    {
        private static readonly ConfigurationIniFileData Instance =
            new ConfigurationIniFileData();

        /// <summary>
        /// iniファイルの全セクション保持クラスをホールドする
        /// </summary>
        public ConfigurationControl Control { get; set; }

        /// <summary>
        /// インスタンスを取得する
        /// </summary>
        /// <returns>インスタンス</returns>
        public static ConfigurationIniFileData GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// The private constructor makes GetInstance the only way to reach the eagerly created
        /// instance.
        /// </summary>
        private ConfigurationIniFileData()
        {
        }
    }
}
