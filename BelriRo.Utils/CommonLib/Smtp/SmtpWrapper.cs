/*
 * Sends mail through a native SMTP library and turns its result codes into log text. A SmtpWrapper
 * instance holds the server, port, authentication, encryption and credential settings passed to
 * its constructor. Each send method encodes its text as zero-terminated byte arrays, starts the
 * socket library, makes one native call and then closes the library. The native result integer is
 * cast directly to SmtpWrapperResult, and ToLoggerString maps that value to a readable message.
 */
using System;
using System.IO;
using System.Text;
using BelriRo.Utils.CommonLib.Utility.NativeMethods;

namespace BelriRo.Utils.CommonLib.Smtp;

public static class SmtpWapperResultExt
{
    /// <summary>
    /// Encryption, authentication and SMTP connection failures get their own text. POP, memory,
    /// parameter and other internal failures share one generic message carrying the enum name, and
    /// codes outside the listed cases fall through to the default.
    /// </summary>
    public static string ToLoggerString(this SmtpWrapperResult result)
    {
        switch (result)
        {
            case SmtpWrapperResult.ErrorFailure:
            case SmtpWrapperResult.ErrorMemory:
            case SmtpWrapperResult.ErrorParameter:
            case SmtpWrapperResult.ErrorWin32Api:
            case SmtpWrapperResult.ErrorException:
            case SmtpWrapperResult.ErrorAuthFailPop:
            case SmtpWrapperResult.ErrorAuthNotsupportedApop:
            case SmtpWrapperResult.ErrorPopName:
            case SmtpWrapperResult.ErrorPopSocket:
            case SmtpWrapperResult.ErrorPopAccess:
            case SmtpWrapperResult.ErrorPopConnect:
            case SmtpWrapperResult.ErrorBody:
                // The G format prints the member name, or the bare number when the value has no
                // named member.
                return $"Internal Error ({result:G})";
            case SmtpWrapperResult.ErrorCryptNotsupported:
                return "Server does not support the specified encryption type.";
            case SmtpWrapperResult.ErrorCryptCertFailed:
                return "Failed to verify server certificate.";
            case SmtpWrapperResult.ErrorAuthNotsupported:
                return "" + "The server does not support SMTP-AUTH.";
            case SmtpWrapperResult.ErrorAuthNotsupported1:
                return "The server does not support the authentication method that is available in Contoso BelriRo Tool.";
            case SmtpWrapperResult.ErrorAuthFailSmtp:
                return "" + "Failed to authenticate.";
            case SmtpWrapperResult.ErrorSmtpName:
            case SmtpWrapperResult.ErrorSmtpSocket:
            case SmtpWrapperResult.ErrorSmtpAccess:
            case SmtpWrapperResult.ErrorSmtpConnect:
                return $"Failed to access the SMTP server. ({result:G})";
            case SmtpWrapperResult.Success:
                return "Succeeded.";
            default:
                return $"Internal Error ({result:G})";
        }
    }
}

public class SmtpWrapper
{
    private readonly int _smtpPort;
    private readonly string _smtpServer;

    /// <summary>
    /// 認証の種類
    /// </summary>
    public enum AuthMethodType
    {
        None = 0,
        Smtp = 1,
        Pop3 = 2
    }

    /// <summary>
    /// TLS/SSL通信の種類
    /// </summary>
    public enum EncryptionType
    {
        None = 0,
        Ssl = 1,
        Tls = 2
    }

    /// <summary>
    /// These values are passed to the native call as ints and also pick the code page in
    /// ConvCharsetStringArray.
    /// </summary>
    public enum BrSmtpEncoding
    {
        UsAscii = 1,
        Iso2022Jp = 2,
        Iso8859_1 = 3,
        Iso8859_2 = 4,
        Windows1251 = 5,
        Gb2312 = 6,
        Utf8 = 7
    }


    /// <summary>
    /// Only stores settings; nothing connects until a send method runs.
    /// </summary>
    public SmtpWrapper(string smtpServer, int smtpPort, AuthMethodType authType, EncryptionType encryptionType,
        bool useSmtpCertificate, string username, string password)
    {
        _smtpServer = smtpServer;
        _smtpPort = smtpPort;
        _authType = authType;
        _encryptionType = encryptionType;
        _useSmtpCertificate = useSmtpCertificate;
        _username = username;
        _password = password;
    }

    /// <summary>
    /// SMTP/POP認証のタイプ
    /// </summary>
    private readonly AuthMethodType _authType;

    /// <summary>
    /// 暗号化通信のタイプ
    /// </summary>
    private readonly EncryptionType _encryptionType;

    private readonly string _username;
    private readonly string _password;
    private readonly bool _useSmtpCertificate;

    /// <summary>
    ///     BR-SMTP.dllを呼び出して、メール送信する
    /// </summary>
    /// <param name="message">送信するメールの本文</param>
    /// <param name="subject">件名</param>
    /// <param name="toAddress">送信先メールアドレス</param>
    /// <param name="fromAddress">送信元メールアドレス</param>
    /// <param name="brSmtpEncoding">エンコードの値</param>
    /// <param name="timeout">The timeout.</param>
    /// <param name="xMailer">The x mailer.</param>
    /// <returns>送信結果</returns>
    public SmtpWrapperResult SendMail(string message, string subject, string toAddress,
        string fromAddress, BrSmtpEncoding brSmtpEncoding, int timeout, string xMailer = "")
    {
        // Body and subject use the same charset, and each ends with a zero byte. The buffer size
        // passed later is three times this array's length plus 4096: a 100-byte body plus its
        // terminator gives 101 * 3 + 4096 = 4399.
        var bodyDataArray = ConvCharsetStringArray(message, brSmtpEncoding);

        var subjectDataArray = ConvCharsetStringArray(subject, brSmtpEncoding);

        //ソケットライブラリの初期化
        if (!BrSmtpDllCaller.WinsockStart()) return SmtpWrapperResult.ErrorFailure;

        //メール送信
        var result = BrSmtpDllCaller.SendMailEx(bodyDataArray, subjectDataArray //件名
            , toAddress //送信先アドレス
            , (int) brSmtpEncoding // メールの本文のエンコード方式
            , _smtpServer //SMTPサーバホスト名 or IPアドレス                    
            , _smtpPort //ポート                    
            , timeout //タイムアウト(ms)
            , fromAddress //送信元アドレス
            , null //添付ファイルパス
            , (uint) (bodyDataArray.Length * 3 + 4096) //バッファサイズ                    
            , (int) _authType //認証方式                    
            , false //SMTP-SSLを使用する場合 true （必ずfalse）
            , null //確認応答アドレス
            , _username //認証アカウント名
            , _password //認証アカウントのパスワード
            , null //pop3サーバのアドレス
            , 110 //POP3サーバのポート
            , false //予約 固定 false
            , (int) _encryptionType //暗号化通信のタイプ 0:なし 1:SSLを使って暗号化通信 2:STARTTLSを使って暗号化通信
            , _useSmtpCertificate //サーバ証明書を検証する場合はtrue
            , 0 //multipartentry multipartentryの配列へのポインタを指定します。NULLを指定した場合は添付ファイルはありません
            , false //attachフィールド内でバッファへのポインタを指定する場合はtrue                    
            , xMailer //送信するメールのXメーラー情報
        );

        //ソケットライブラリを後始末
        BrSmtpDllCaller.WinsockClose();

        // The native code is cast without a range check; an unknown code still reaches
        // ToLoggerString and is reported as an internal error with its number. When the socket
        // library fails to start, ErrorFailure is returned before the send or the close.
        return (SmtpWrapperResult) result;
    }

    /// <summary>
    /// 添付ファイル付きのメールを送信する
    /// </summary>
    /// <param name="subject">件名</param>
    /// <param name="toAddress">送信先メールアドレス</param>
    /// <param name="fromAddress">送信元メールアドレス</param>
    /// <param name="brSmtpEncoding">エンコードの値</param>
    /// <param name="timeout">The timeout.</param>
    /// <param name="filePath">添付ファイルのパス</param>
    /// <param name="xMailer">The x mailer.</param>
    /// <returns>送信結果</returns>
    public SmtpWrapperResult SendMailWithAttachment(
        string subject, string toAddress, string fromAddress, BrSmtpEncoding brSmtpEncoding,
        int timeout, string filePath = "", string xMailer = "")
    {
        // The whole file is read into memory with one extra zero byte at the end; a missing file
        // throws here, before the socket library starts.
        var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
        var attachedDataBufferArray = new byte[fs.Length + 1];
        fs.Read(attachedDataBufferArray, 0, (int) fs.Length);
        attachedDataBufferArray[fs.Length] = 0;
        fs.Dispose();

        // Only the file name, without its directory, is sent as the attachment name, while the
        // file bytes travel in the first argument; the subject is encoded as UTF-8 regardless of
        // brSmtpEncoding.
        var fileName = Path.GetFileName(filePath);

        //ソケットライブラリの初期化
        if (!BrSmtpDllCaller.WinsockStart())
        {
            // No WinsockClose call is needed here because the library never started.
            return SmtpWrapperResult.ErrorFailure;
        }

        //メール送信
        var result = BrSmtpDllCaller.SendMailEx(
            attachedDataBufferArray //添付ファイルのデータバッファ
            , ConvUtf8StringArray(subject) //件名
            , toAddress //送信先アドレス
            , (int) brSmtpEncoding // メールの本文のエンコード方式
            , _smtpServer //SMTPサーバホスト名 or IPアドレス
            , _smtpPort //ポート
            , timeout //タイムアウト(ms)
            , fromAddress //送信元アドレス
            , ConvUtf8StringArray(fileName) //添付ファイルパス
            , (uint) (attachedDataBufferArray.Length * 3 + 4096) //バッファサイズ
            , (int) _authType //認証方式
            , false //SMTP-SSLを使用する場合 true （必ずfalse）
            , null //確認応答アドレス
            , _username //認証アカウント名
            , _password //認証アカウントのパスワード
            , null //pop3サーバのアドレス
            , 110 //POP3サーバのポート
            , false //予約 固定 false
            , (int) _encryptionType //暗号化通信のタイプ
            , _useSmtpCertificate //TLS/SSL通信の際にCertificateチェックを行う。標準はfalse
            , 0 //multipartentry multipartentryの配列へのポインタを指定します。NULLを指定した場合は添付ファイルはありません
            , false //attachフィールド内でバッファへのポインタを指定する場合はtrue
            , xMailer //送信するメールのXメーラー情報
        );

        //ソケットライブラリを後始末
        BrSmtpDllCaller.WinsockClose();

        // The buffer size follows the attachment: a 1000-byte file gives 1001 * 3 + 4096 = 7099.
        return (SmtpWrapperResult) result;
    }

    /// <summary>
    /// SendMails the text attached.
    /// </summary>
    /// <param name="subject">件名</param>
    /// <param name="toAddress">送信先メールアドレス</param>
    /// <param name="fromAddress">送信元メールアドレス</param>
    /// <param name="brSmtpEncoding">エンコードの値</param>
    /// <param name="timeout">The timeout.</param>
    /// <param name="message">送信するメールの本文</param>
    /// <param name="attachedFilePath">添付ファイルのパス</param>
    /// <returns>送信結果</returns>
    public Tuple<SmtpWrapperResult, string> SendMail_TextAndAttached(
        string subject, string toAddress, string fromAddress, BrSmtpEncoding brSmtpEncoding,
        int timeout, string message = "", string attachedFilePath = "", string xMailer = "")
    {
        // Receives text from the native call; all 4096 bytes are decoded at the end.
        var outputBuffer = new byte[4096];
        // Stays ErrorFailure when the socket library cannot start, and the native call is then
        // skipped.
        var retResult = SmtpWrapperResult.ErrorFailure;

        //ソケットライブラリの初期化
        if (BrSmtpDllCaller.WinsockStart())
        {
            // Unlike the other send methods, the buffer size uses the message's character count,
            // not its encoded byte length: a 10-character message gives 3 * 10 + 4096 = 4126. The
            // attachment path is passed as UTF-8.
            retResult = (SmtpWrapperResult) BrSmtpDllCaller.SendTextAttachedMailEx(
                ConvCharsetStringArray(message, brSmtpEncoding) //本文
                , ConvCharsetStringArray(subject, brSmtpEncoding) //件名
                , toAddress //送信先アドレス
                , (int) brSmtpEncoding // メールの本文のエンコード方式
                , _smtpServer //SMTPサーバホスト名 or IPアドレス
                , _smtpPort //ポート
                , timeout //タイムアウト(ms)
                , fromAddress //送信元アドレス
                , ConvUtf8StringArray(attachedFilePath) //添付ファイルパス
                , (uint) (3 * message.Length + 4096) //バッファサイズ
                , (int) _authType //認証方式
                , null //確認応答アドレス
                , _username //認証アカウント名
                , _password //認証アカウントのパスワード
                , (int) _encryptionType //TLS/SSL通信の種類
                , _useSmtpCertificate //TLS/SSL通信の際にCertificateチェックを行う。標準はfalse
                , outputBuffer //結果出力バッファ
                , xMailer //送信するメールのXメーラー情報
            );

            //ソケットライブラリを後始末
            BrSmtpDllCaller.WinsockClose();
        }
        // Encoding.Default decodes the whole buffer, so unused trailing zero bytes become NUL
        // characters in the returned string.
        return new Tuple<SmtpWrapperResult, string>(retResult, Encoding.Default.GetString(outputBuffer));
    }

    /// <summary>
    /// UTF8に変換する
    /// </summary>
    /// <param name="msg">The MSG.</param>
    /// <returns></returns>
    private byte[] ConvUtf8StringArray(string msg)
    {
        //UTF8に変換
        var utfByte = Encoding.UTF8.GetBytes(msg);

        // One extra byte holds the zero terminator: "abc" becomes four bytes, the last one 0. A
        // null msg makes GetBytes throw.
        var bufferArray = new byte[utfByte.Length + 1];
        Array.Copy(utfByte, 0, bufferArray, 0, utfByte.Length);
        bufferArray[bufferArray.Length - 1] = 0; //終端

        return bufferArray;
    }

    /// <summary>
    /// Encodes with the code page that matches the enum value and appends a zero byte; Utf8 and any
    /// value that is not listed use UTF-8.
    /// </summary>
    private byte[] ConvCharsetStringArray(string msg, BrSmtpEncoding enc)
    {
        var utfByte = new byte[0];

        // The numbers are Windows code page identifiers for the charsets the enum names;
        // GetEncoding throws when the runtime does not provide that code page.
        switch (enc)
        {
            case BrSmtpEncoding.Iso2022Jp:
                utfByte = Encoding.GetEncoding(50220).GetBytes(msg);
                break;
            case BrSmtpEncoding.Gb2312:
                utfByte = Encoding.GetEncoding(936).GetBytes(msg);
                break;
            case BrSmtpEncoding.Windows1251:
                utfByte = Encoding.GetEncoding(1251).GetBytes(msg);
                break;
            case BrSmtpEncoding.Iso8859_1:
                utfByte = Encoding.GetEncoding(28591).GetBytes(msg);
                break;
            case BrSmtpEncoding.Iso8859_2:
                utfByte = Encoding.GetEncoding(28592).GetBytes(msg);
                break;
            case BrSmtpEncoding.UsAscii:
                utfByte = Encoding.GetEncoding(20127).GetBytes(msg);
                break;
            case BrSmtpEncoding.Utf8:
            default:
                utfByte = Encoding.UTF8.GetBytes(msg);
                break;
        }

        // Same terminator layout as ConvUtf8StringArray.
        var bufferArray = new byte[utfByte.Length + 1];
        Array.Copy(utfByte, 0, bufferArray, 0, utfByte.Length);
        bufferArray[bufferArray.Length - 1] = 0; //終端

        return bufferArray;
    }
}
