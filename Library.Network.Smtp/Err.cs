namespace Library.Network.Smtp
{
    /// <summary>
    /// Result codes as plain ints: 0 is success, -1 generic failure, 1 to 4 general causes.
    /// SmtpErrorBody is 0x0400, i.e. 1024, above every other code.
    /// </summary>
    public static class Err
    {
        public const int SmtpErrorFailure = -1;	// 失敗
        public const int SmtpErrorSuccess = 0;	// 成功
        public const int SmtpErrorMemory = 1;	// メモリが足りない
        public const int SmtpErrorParameter = 2;	// 引数が悪い
        public const int SmtpErrorWin32Api = 3;	// Win32 API の呼び出しに失敗
        public const int SmtpErrorException = 4;	// 例外発生

        // ↓Error code of SMTP library.
        public const int SmtpErrorBody = (0x0400 + 0);	// body に問題あり
        public const int SmtpErrorCryptNotsupported = 80;	// 暗号化方式に対応していない
        public const int SmtpErrorCryptCertFailed = 81;	// 証明書の検証に失敗
        /// <summary>
        /// Authentication codes start at 256 (0x100). Both 256 and 257 mean unsupported, so a check
        /// for that case must test both.
        /// </summary>
        public const int SmtpErrorAuthNotsupported = 256;	// 認証機能に対応していない
        public const int SmtpErrorAuthNotsupported1 = 257;	// 認証機能に対応していない
        public const int SmtpErrorAuthFailSmtp = 258;	// SMTP認証で失敗
        public const int SmtpErrorAuthFailPop = 259;	// POP認証で失敗
        public const int SmtpErrorAuthNotsupportedApop = 260;	// APOP認証に対応していない
        /// <summary>
        /// SMTP server codes start at 512 (0x200) and POP3 ones at 768 (0x300), each ordered name
        /// lookup, socket, response, connect.
        /// </summary>
        public const int SmtpErrorSmtpName = 512;	// SMTPサーバのアドレスの名前解決に失敗
        public const int SmtpErrorSmtpSocket = 513;	// SMTPサーバ接続時のソケットエラー
        public const int SmtpErrorSmtpAccess = 514;	// SMTPサーバ接続時の応答異常
        public const int SmtpErrorSmtpConnect = 515;	// SMTPサーバへの接続失敗
        public const int SmtpErrorPopName = 768;	// POP3サーバのアドレスの名前解決に失敗 
        public const int SmtpErrorPopSocket = 769;	// POP3サーバ接続時のソケットエラー
        public const int SmtpErrorPopAccess = 770;	// POP3サーバ接続時の応答異常
        public const int SmtpErrorPopConnect = 771;	// POP3サーバへの接続失敗
    }
}
