using System;

namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    /// セクション定義クラス
    /// </summary>
    internal class SectionNameAttribute : Attribute
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">セクション名</param>
        /// <param name="isSecret">設定ファイルに記載しないセクションか</param>
        public SectionNameAttribute(string name, bool isSecret = false)
        {
            // Name must equal the bracketed header text exactly, case included, and be unique per
            // class, since it keys the section table.
            Name = name;
            // IsSecret is read only when saving, to skip a section that is absent from the file.
            IsSecret = isSecret;
        }

        /// <summary>
        /// セクション名を保持する
        /// </summary>
        public string Name;

        /// <summary>
        /// 設定ファイルに記載するかを保持する
        /// </summary>
        public bool IsSecret;
    }
}
