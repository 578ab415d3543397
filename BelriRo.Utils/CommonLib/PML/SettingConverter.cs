using BelriRo.Utils.CommonLib.Mib;
using BelriRo.Utils.CommonLib.SNMP;
using BelriRo.Utils.CommonLib.Utility;

namespace BelriRo.Utils.CommonLib.PML;

/// <summary>
///     OIDをPJL/PML用の形式に変換するコンバータ
/// </summary>
public class SettingConverter
{
    /// <summary>
    ///     コマンドの種類
    /// </summary>
    public enum CommandType
    {
        /// <summary>
        ///     読み取り
        /// </summary>
        Get = 0,

        /// <summary>
        ///     読み取りへの返答
        /// </summary>
        ReplyGet = 1
    }
}
