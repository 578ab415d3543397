using System;

namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    /// 数値の最大、最小属性定義
    /// </summary>
    internal class ValidationValueAttribute : Attribute
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tempMax">最大値</param>
        /// <param name="tempMin">最小値</param>
        public ValidationValueAttribute(int tempMax, int tempMin)
        {
            // The argument order is maximum first, then minimum. Both are int, so swapped values
            // compile without warning.
            Max = tempMax;
            Min = tempMin;
        }

        /// <summary>
        /// 最大値取得
        /// </summary>
        public virtual int Max { get; }

        /// <summary>
        /// 最小値取得
        /// </summary>
        public virtual int Min { get; }
    }
}
