using System;

namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    /// 日付型の属性定義
    /// </summary>
    internal class DateFormatAttribute : Attribute
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DateFormatAttribute()
        {
        }
    }
}
