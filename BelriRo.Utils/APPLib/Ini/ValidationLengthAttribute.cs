using System;

namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    /// 文字列の最大長、最小長属性定義
    /// </summary>
    internal class ValidationLengthAttribute : Attribute
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tempMaxLength">最大長</param>
        /// <param name="tempMinLength">最小長</param>
        public ValidationLengthAttribute(int tempMaxLength, int tempMinLength)
        {
            // The argument order is maximum first, then minimum; swapping the arguments swaps the
            // bounds.
            MaxLength = tempMaxLength;
            MinLength = tempMinLength;
        }

        /// <summary>
        /// 最大長取得
        /// </summary>
        public virtual int MaxLength { get; }

        /// <summary>
        /// 最小長取得
        /// </summary>
        public virtual int MinLength { get; }
    }
}
