using System;
using System.Text;
using Library.Network.Smtp;

namespace BelriRo.Utils.CommonLib.Utility.NativeMethods
{
    /// <summary>
    /// Entry points of the mail library used by SmtpWrapper. The native library did the same work
    /// as Library.Network.Smtp, with the same result codes, authentication and encryption numbers,
    /// so each call is carried out by that client. The mail encoding numbers start at 1 here and
    /// at 0 in Util.Charset.
    /// </summary>
    internal static class BrSmtpDllCaller
    {
        /// <summary>
        /// Socket library start-up. Managed sockets need none, so this always succeeds.
        /// </summary>
        public static bool WinsockStart()
        {
            return true;
        }

        /// <summary>
        /// Socket library clean-up; nothing is held between sends.
        /// </summary>
        public static void WinsockClose()
        {
        }

        /// <summary>
        /// Sends one mail. Without an attachment name the body buffer is the text in the given
        /// encoding; with one, the body buffer is the attached file's data and the subject and
        /// name are UTF-8. Buffers end with a zero byte. POP3 settings, the receipt address and the
        /// multipart entries are not used by the client and are ignored.
        /// </summary>
        public static int SendMailEx(byte[] body, byte[] subject, string toAddress, int encoding, string smtpServer,
            int smtpPort, int timeout, string fromAddress, byte[] attachName, uint bufferSize, int authType,
            bool smtpSsl, string receiptAddress, string userName, string password, string popServer, int popPort,
            bool reserved, int encryptionType, bool useCertificate, int multipartEntry, bool attachIsPointer,
            string xMailer)
        {
            if (body == null || subject == null || string.IsNullOrEmpty(toAddress) || string.IsNullOrEmpty(smtpServer))
            {
                return Err.SmtpErrorParameter;
            }

            var charset = ToCharset(encoding);
            var textEncoding = GetEncoding(charset);
            string attachFileName = attachName == null ? null : CString(attachName, Encoding.UTF8);
            string subjectText = CString(subject, attachFileName == null ? textEncoding : Encoding.UTF8);
            return Send(CString(body, textEncoding), subjectText, toAddress, charset, smtpServer, smtpPort, timeout,
                fromAddress, attachFileName, authType, userName, password, encryptionType, useCertificate);
        }

        /// <summary>
        /// Sends a mail with a text body, or the named text file as its attachment when a path is
        /// given. The client writes one part per mail, so with an attachment the file is the
        /// content. The result text is written into outputBuffer as a zero-terminated string.
        /// </summary>
        public static int SendTextAttachedMailEx(byte[] body, byte[] subject, string toAddress, int encoding,
            string smtpServer, int smtpPort, int timeout, string fromAddress, byte[] attachPath, uint bufferSize,
            int authType, string receiptAddress, string userName, string password, int encryptionType,
            bool useCertificate, byte[] outputBuffer, string xMailer)
        {
            if (body == null || subject == null || string.IsNullOrEmpty(toAddress) || string.IsNullOrEmpty(smtpServer))
            {
                return Err.SmtpErrorParameter;
            }

            var charset = ToCharset(encoding);
            var textEncoding = GetEncoding(charset);
            var path = attachPath == null ? string.Empty : CString(attachPath, Encoding.UTF8);
            var message = CString(body, textEncoding);
            string attachFileName = null;
            if (path.Length > 0)
            {
                try
                {
                    message = System.IO.File.ReadAllText(path, textEncoding);
                }
                catch (Exception e)
                {
                    DebugSmtp.ExceptionLog(e);
                    return WriteResult(outputBuffer, Err.SmtpErrorParameter, "Attached file cannot be read: " + path);
                }

                attachFileName = System.IO.Path.GetFileName(path);
            }

            var ret = Send(message, CString(subject, textEncoding), toAddress, charset, smtpServer, smtpPort, timeout,
                fromAddress, attachFileName, authType, userName, password, encryptionType, useCertificate);
            return WriteResult(outputBuffer, ret, $"{smtpServer}:{smtpPort} to {toAddress}: {ret}");
        }

        private static int Send(string message, string subject, string toAddress, Util.Charset charset,
            string smtpServer, int smtpPort, int timeout, string fromAddress, string attachFileName, int authType,
            string userName, string password, int encryptionType, bool useCertificate)
        {
            if (!Enum.IsDefined(typeof(Util.AuthMethodType), authType) ||
                !Enum.IsDefined(typeof(Util.EncryptionType), encryptionType))
            {
                return Err.SmtpErrorParameter;
            }

            try
            {
                using (var smtp = new Library.Network.Smtp.Smtp(smtpServer, smtpPort, timeout, fromAddress, (Util.AuthMethodType)authType,
                           userName, password, (Util.EncryptionType)encryptionType, useCertificate))
                {
                    var ret = smtp.OpenConnection();
                    if (ret != Err.SmtpErrorSuccess)
                    {
                        return ret;
                    }

                    ret = smtp.SendMail(message, subject, toAddress, charset, attachFileName);
                    smtp.CloseConnection();
                    return ret;
                }
            }
            catch (Exception e)
            {
                DebugSmtp.ExceptionLog(e);
                return Err.SmtpErrorException;
            }
        }

        private static int WriteResult(byte[] outputBuffer, int ret, string text)
        {
            if (outputBuffer != null && outputBuffer.Length > 0)
            {
                var bytes = Encoding.Default.GetBytes(text);
                var len = Math.Min(bytes.Length, outputBuffer.Length - 1);
                Array.Copy(bytes, outputBuffer, len);
                outputBuffer[len] = 0;
            }

            return ret;
        }

        /// <summary>
        /// 1 US-ASCII, 2 ISO-2022-JP, 3 ISO-8859-1, 4 ISO-8859-2, 5 Windows-1251, 6 GB2312, 7 UTF-8;
        /// anything else is sent as UTF-8.
        /// </summary>
        private static Util.Charset ToCharset(int encoding)
        {
            return encoding >= 1 && encoding <= 7 ? (Util.Charset)(encoding - 1) : Util.Charset.Utf8;
        }

        private static Encoding GetEncoding(Util.Charset charset)
        {
            switch (charset)
            {
                case Util.Charset.Iso2022Jp:
                    return Encoding.GetEncoding(50220);
                case Util.Charset.Iso8859_1:
                    return Encoding.GetEncoding(28591);
                case Util.Charset.Iso8859_2:
                    return Encoding.GetEncoding(28592);
                case Util.Charset.Windows1251:
                    return Encoding.GetEncoding(1251);
                case Util.Charset.Gb2312:
                    return Encoding.GetEncoding(936);
                case Util.Charset.UsAscii:
                    return Encoding.ASCII;
                default:
                    return Encoding.UTF8;
            }
        }

        /// <summary>
        /// Text of a zero-terminated buffer.
        /// </summary>
        private static string CString(byte[] buffer, Encoding encoding)
        {
            var len = Array.IndexOf(buffer, (byte)0);
            return encoding.GetString(buffer, 0, len < 0 ? buffer.Length : len);
        }
    }
}
