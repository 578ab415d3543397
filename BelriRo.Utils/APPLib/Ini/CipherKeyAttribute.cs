using System;

namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    /// Ext defaults to "ciphertext", and CryptKey holds the constructor argument as given. Both are
    /// public fields and can be changed after construction.
    /// </summary>
    internal class CipherKeyAttribute : Attribute
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="cryptKey">暗号化処理に使用するキーを指す文字列</param>
        public CipherKeyAttribute(string cryptKey)
        {
            CryptKey = cryptKey;
        }

        /// <summary>
        /// ファイルの拡張子情報
        /// </summary>
        public string Ext = "ciphertext";

        /// <summary>
        /// 外部情報から読み取った値を変換して iniファイルに保存する時に取得する
        /// </summary>
        public string CryptKey;
    }
}
