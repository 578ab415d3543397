/*
 * Attribute giving a property's INI key name, stored lower-cased, and a flag for forced output.
 */
using System;

namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    /// 必須項目属性定義
    /// </summary>
    internal class SectionKeyAttribute : Attribute
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tempSectionItem">属性が対象とする項目名</param>
        /// <param name="forceOutput">強制出力するか</param>
        public SectionKeyAttribute(string tempSectionItem, bool forceOutput = false)
        {
            // Stored lower-cased to match GetFile, which lower-cases keys read from the file; a
            // null name throws here.
            SectionItem = tempSectionItem.ToLowerInvariant();
            ForceOutput = forceOutput;
        }

        /// <summary>
        /// 属性が対象とする項目名取得
        /// </summary>
        public virtual string SectionItem { get; }

        public virtual bool ForceOutput { get; }
    }
}
