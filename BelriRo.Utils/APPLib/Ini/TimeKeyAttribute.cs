using System;

namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    /// 時刻形式属性定義クラス
    /// </summary>
    internal class TimeKeyAttribute : Attribute
    {
        /// <summary>
        /// 判定に使用する正規表現を取得する
        /// </summary>
        public virtual string Reg { get; } = @"^([0-1][0-9]|[2][0-3]|[0-9]):([0-5][0-9]|[0-9])$";
    }
}
