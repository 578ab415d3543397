using System;

namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    /// 正規表現属性定義
    /// </summary>
    internal class ValidationRegExAttribute : Attribute
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tempReg">判定に使用する正規表現</param>
        public ValidationRegExAttribute(string tempReg)
        {
            // The pattern text is stored as given; it is not compiled or checked here.
            Reg = tempReg;
        }

        /// <summary>
        /// 正規表現取得
        /// </summary>
        public virtual string Reg { get; }
    }
}
