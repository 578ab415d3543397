/*
 * Implements an SMTP client over a TcpClient that connects, optionally encrypts, authenticates,
 * and then sends a plain-text or multipart message, reporting most outcomes as integer codes from
 * Err. OpenConnection must run first. It connects, sets stream timeouts, then either starts SSL at
 * once or negotiates STARTTLS after an EHLO, and finally sends EHLO again for the chosen
 * authentication. Every SMTP command and reply passes through Send and Receive. These route bytes
 * to the raw NetworkStream or to the SslConnect wrapper depending on _bUseSslStream, and pause for
 * fixed delays so replies can arrive before reading. Replies are judged by their leading digit or
 * by substrings anywhere in the buffer, not by full parsing. CloseConnection sends QUIT and closes
 * the transport, and Dispose releases the same objects.
 */
#define CODE_ANALYSIS

using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Library.Network.Smtp
{
    /// <summary>
    /// One instance holds one connection, and the fields set by OpenConnection are read by every
    /// later call, so the order is OpenConnection, then SendMail, then CloseConnection.
    /// </summary>
    public class Smtp : IDisposable
    {
        #region Const

        /// <summary>
        /// Sent up to twice per connection: once by DoTlsEncryption when STARTTLS is chosen, and
        /// again by the authentication step that follows.
        /// </summary>
        private const string AuthcmdEhlo = "EHLO BR-SMTP-LIB\r\n";
        private const string AuthcmdNtlm = "AUTH NTLM ";
        private const string AuthcmdCrammd5 = "AUTH CRAM-MD5\r\n";
        private const string AuthcmdLogin = "AUTH LOGIN\r\n";
        private const string AuthcmdPlain = "AUTH PLAIN\r\n";
        private const string AuthcmdApop = "APOP ";

        private const string PopcmdStat = "STAT\r\n";
        private const string PopcmdQuit = "QUIT\r\n";
        private const string PopcmdCapa = "CAPA\r\n";
        private const string PopcmdStls = "STLS\r\n";

        private const string TlscmdStarttls = "STARTTLS\r\n";

        private const string EhloResponseAuth = "AUTH ";
        private const string EhloResponseNtlm = "NTLM";
        private const string EhloResponseCrammd5 = "CRAM-MD5";
        private const string EhloResponseLogin = "LOGIN";
        private const string EhloResponsePlain = "PLAIN";
        private const string EhloResponseSize = "SIZE";
        private const string EhloResponseStarttls = "STARTTLS";
        private const string EhloSuccesscodePrefix = "2";

        private const string StarttlsSuccesscodePrefix = "2";

        /// <summary>
        /// Prefixes of encoded-words in which 'B' means base64; ConvertSubject picks one by charset
        /// and closes it with SubjFinishMark.
        /// </summary>
        private const string SubjJasubj1 = "=?ISO-2022-JP?B?";
        private const string SubjEusubj1 = "=?ISO-8859-1?B?";
        private const string SubjEesubj1 = "=?ISO-8859-2?B?";
        private const string SubjRusubj1 = "=?Windows-1251?B?";
        private const string SubjChsubj1 = "=?GB2312?B?";
        private const string SubjU8Subj1 = "=?UTF-8?B?";
        private const string SubjFinishMark = "?=";
        /// <summary>
        /// Code pages passed to Encoding.GetEncoding; GetEncoding and ConvertSubject map each
        /// charset to the same page, so the subject and body use one encoding.
        /// </summary>
        private const int EncIso2022Jp = 50220;
        private const int EncIso8859_1 = 28591;
        private const int EncIso8859_2 = 28592;
        private const int EncWindows1251 = 1251;
        private const int EncGb2312 = 936;
        private const int EncUtf8 = 65001;
        private const string FmtHeadFrom = "From: {0}\r\n";
        private const string FmtHeadTo = "To: {0}\r\n";
        private const string FmtHeadSubj = "Subject: {0}\r\n";
        private const string FmtHeadMimever = "MIME-Version: 1.0\r\n";
        private const string FmtHeadContenttypeText = "Content-Type: text/plain; charset=\"{0}\"\r\n";
        /// <summary>
        /// The declared boundary; the separator and end lines below carry two more leading dashes,
        /// as MIME delimiter lines require, and the end line also ends with two dashes.
        /// </summary>
        private const string FmtHeadContenttypeMultipart = "Content-Type: multipart/mixed; boundary=\"-----------MIME_PART_{0}\"\r\n";
        private const string FmtHeadContentTransferEncodingB64 = "Content-Transfer-Encoding: base64\r\n";
        private const string FmtHeadMultipartSep = "-------------MIME_PART_{0}\r\n";
        private const string FmtHeadMultipartEnd = "\r\n-------------MIME_PART_{0}--";
        private const string FmtHeadAttach1 = "Content-Type: application/octet-stream;\r\n name=\"{0}\"\r\n";
        private const string FmtHeadAttach2 = "Content-Disposition: attachment;filename=\"{0}\"\r\n";
        private const string FmtCmdMailFrom = "MAIL FROM:<{0}>\r\n";
        private const string FmtCmdRcptTo = "RCPT TO:<{0}>\r\n";
        private const string FmtCmdData = "DATA\r\n";
        private const string FmtCmdQuit = "QUIT\r\n";
        private const string StrCrlf = "\r\n";
        private const string MsgFinishMark = "\r\n.\r\n";
        /// <summary>
        /// MakeAttachedSmtpHeader builds a keyword of this many characters, then overwrites
        /// position 11 with '-'.
        /// </summary>
        private const int BoundaryLen = 19;
        /// <summary>
        /// Random values 0..35: 0-9 become digits, and 10-35 become 'A'-'Z'.
        /// </summary>
        private const int BoundaryRandomMax = 36;
        private const int ResponseCodeLen = 3;
        /// <summary>
        /// Reply code that tells the client to send message data after DATA.
        /// </summary>
        private const string StrContinuousRes = "354";
        /// <summary>
        /// Reply code a server sends during AUTH to ask for the next base64 item.
        /// </summary>
        private const string StrAuthContinuousRes = "334";
        /// <summary>
        /// Milliseconds Receive waits before its first read.
        /// </summary>
        private const int ALittleTime = 500;

        #endregion

        #region Parameters

        private readonly string _strServer;
        private readonly int _nPort;
        /// <summary>
        /// Created by OpenConnection and null until then, which Dispose checks for.
        /// </summary>
        private TcpClient _client;
        /// <summary>
        /// Milliseconds, applied as the stream's read and write timeout and passed to SslConnect.
        /// </summary>
        private readonly int _nTimeout;
        private readonly string _fromMailAddress;
        private readonly Util.AuthMethodType _mAuthType;
        private readonly string _username;
        private readonly string _password;
        private readonly Util.EncryptionType _nSmtpEncryptionMode;
        private readonly bool _bUseSmtpCertificate;
        /// <summary>
        /// Set either by the implicit-SSL branch or by DoTlsEncryption; Send and Receive use it
        /// only when _bUseSslStream is true.
        /// </summary>
        private SslConnect _ssl;
        /// <summary>
        /// Selects between the plain stream and _ssl. It is set only after a successful handshake,
        /// so a failed handshake leaves traffic on the plain stream.
        /// </summary>
        private bool _bUseSslStream;
        private NetworkStream _tcpClientStream;
        /// <summary>
        /// Written by MakeAttachedSmtpHeader and read later in SendMail for the part separator and
        /// end line, so the header must be built before those lines.
        /// </summary>
        private string _strBoundaryKeyword;

        #endregion

        #region Interface Smtp

        /// <summary>
        /// Only stores settings; no network work happens until OpenConnection. userName and
        /// password are read only when authType selects SMTP authentication.
        /// </summary>
        public Smtp(string server, int port, int timeout, string fromMailAddress, Util.AuthMethodType authType = Util.AuthMethodType.SmtpAuthmethodNone, string userName = null,
            string password = null, Util.EncryptionType smtpEncryptionType = Util.EncryptionType.EncryptNone, bool useSmtpCertificate = false)
        {
            _strServer = server;
            _nPort = port;
            _nTimeout = timeout;
            _fromMailAddress = fromMailAddress;
            _mAuthType = authType;
            _username = userName;
            _password = password;
            _nSmtpEncryptionMode = smtpEncryptionType;
            _bUseSmtpCertificate = useSmtpCertificate;
            _ssl = null;
            _bUseSslStream = false;
            _tcpClientStream = null;
        }

        /// <summary>
        /// Returns Err.SmtpErrorSuccess or the code of the first failing step. On a later failure
        /// the TcpClient is already open and still needs CloseConnection or Dispose.
        /// </summary>
        public int OpenConnection()
        {
            int ret = Err.SmtpErrorSuccess;
            try
            {
                _client = new TcpClient(_strServer, _nPort);
            }
            catch (SocketException se)
            {
                DebugSmtp.ExceptionLog(se);
                return Err.SmtpErrorSmtpConnect;
            }
            catch (Exception e)
            {
                DebugSmtp.ExceptionLog(e);
                return Err.SmtpErrorParameter;
            }

            #region SetTimeout

            try
            {
                _tcpClientStream = _client.GetStream();

                // Without these, a silent server would block Read and Write indefinitely. With
                // them an IOException is raised, which Send and Receive catch and turn into
                // SmtpErrorSmtpSocket.
                _tcpClientStream.ReadTimeout = _nTimeout;
                _tcpClientStream.WriteTimeout = _nTimeout;
            }
            catch (System.InvalidOperationException ex)
            {
                DebugSmtp.ExceptionLog(ex);
                ret = Err.SmtpErrorSmtpConnect;
            }
            catch (System.Exception ex)
            {
                DebugSmtp.ExceptionLog(ex);
                ret = Err.SmtpErrorException;
            }

            #endregion

            if (ret != Err.SmtpErrorSuccess)
            {
                return ret;
            }

            #region Encryption

            switch (_nSmtpEncryptionMode)
            {
                // Implicit SSL: the handshake starts right after connecting, before any SMTP
                // command.
                case Util.EncryptionType.EncryptSsl:
                    try
                    {
                        _ssl = new SslConnect(_client, _bUseSmtpCertificate, _nTimeout);
                        ret = _ssl.HandShake(_strServer);

                        if (ret == Err.SmtpErrorSuccess)
                        {
                            _bUseSslStream = true;
                        }
                    }
                    catch (Exception e)
                    {
                        DebugSmtp.ExceptionLog(e);
                        ret = Err.SmtpErrorParameter;
                    }
                    break;
                // STARTTLS: EHLO and STARTTLS are exchanged in clear, then the handshake runs on
                // the same socket.
                case Util.EncryptionType.EncryptTls:
                    ret = DoTlsEncryption();
                    break;
                case Util.EncryptionType.EncryptNone:
                    break;
                default:
                    ret = Err.SmtpErrorParameter;
                    break;
            }

            #endregion

            if (ret != Err.SmtpErrorSuccess)
            {
                return ret;
            }

            // Authentication runs over whichever stream was just set up, so its EHLO goes through
            // the encrypted channel when one exists.
            return DoSmtpAuth();
        }

        /// <summary>
        /// Sends QUIT and reads the reply, then closes the SSL wrapper, the stream and the client.
        /// The result is the code from reading the QUIT reply; exceptions while sending or closing
        /// the stream and client are only logged.
        /// </summary>
        public int CloseConnection()
        {
            int ret = Err.SmtpErrorSuccess;
            var buff = new byte[Util.MailBuffsize];

            try
            {
                var byteCmd = Encoding.ASCII.GetBytes(FmtCmdQuit);

                ret = Send(byteCmd, byteCmd.Length);
                ret = Receive(ref buff, Util.MailBuffsize);
            }
            catch (Exception e)
            {
                DebugSmtp.ExceptionLog(e);
            }
            finally
            {
                if (_bUseSslStream)
                {
                    _ssl.Close();
                }

                try
                {
                    _tcpClientStream.Close();
                }
                catch (Exception e)
                {
                    DebugSmtp.ExceptionLog(e);
                }

                try
                {
                    _client.Close();
                }
                catch (Exception e)
                {
                    DebugSmtp.ExceptionLog(e);
                }
            }

            return ret;
        }

        /// <summary>
        /// Runs MAIL FROM, RCPT TO and DATA, then sends the header, the optional part header, the
        /// base64 body and the end mark, checking a reply after each command and after the body.
        /// lang picks the encoding for commands, subject and body, and a non-empty attachFilePath
        /// switches to the multipart header.
        /// </summary>
        public int SendMail(string message, string subject, string destMailAddress, Util.Charset lang, string attachFilePath = null, ulong mailSize = 0)
        {
            var noAttachment = string.IsNullOrEmpty(attachFilePath);
            var buff = new byte[Util.MailBuffsize];
            var encoding = GetEncoding(lang);
            var header = noAttachment ? MakeSimpleSmtpHeader(destMailAddress, ConvertSubject(lang, subject), lang) : MakeAttachedSmtpHeader(destMailAddress, ConvertSubject(lang, subject));
            // A null header means header construction threw; Util.HeadLen caps its length. Both
            // cases return before any command is sent.
            if (header == null || header.Length > Util.HeadLen)
            {
                return Err.SmtpErrorBody;
            }
            var strCmd = string.Format(FmtCmdMailFrom, _fromMailAddress);
            var byteCmd = encoding.GetBytes(strCmd);

            if (Send(byteCmd, byteCmd.Length) != Err.SmtpErrorSuccess)
            {
                return Err.SmtpErrorSmtpSocket;
            }
            if (Receive(ref buff, Util.MailBuffsize) != Err.SmtpErrorSuccess)
            {
                return Err.SmtpErrorSmtpSocket;
            }
            // Only the first character is tested, so any 2xx reply is accepted. GetString covers
            // the whole buffer, trailing zero bytes included.
            if (!encoding.GetString(buff).StartsWith("2"))
            {
                return Err.SmtpErrorFailure;
            }

            // Receive copies new data from index 0 without clearing, so without this a shorter
            // reply would keep bytes of the earlier one after its end.
            Array.Clear(byteCmd, 0, byteCmd.Length);
            Array.Clear(buff, 0, buff.Length);

            strCmd = string.Format(FmtCmdRcptTo, destMailAddress);
            byteCmd = encoding.GetBytes(strCmd);

            if (Send(byteCmd, byteCmd.Length) != Err.SmtpErrorSuccess)
            {
                return Err.SmtpErrorSmtpSocket;
            }
            if (Receive(ref buff, Util.MailBuffsize) != Err.SmtpErrorSuccess)
            {
                return Err.SmtpErrorSmtpSocket;
            }
            if (!encoding.GetString(buff).StartsWith("2"))
            {
                return Err.SmtpErrorFailure;
            }

            Array.Clear(byteCmd, 0, byteCmd.Length);
            Array.Clear(buff, 0, buff.Length);

            strCmd = FmtCmdData;
            byteCmd = encoding.GetBytes(strCmd);

            if (Send(byteCmd, byteCmd.Length) != Err.SmtpErrorSuccess)
            {
                return Err.SmtpErrorSmtpSocket;
            }
            if (Receive(ref buff, Util.MailBuffsize) != Err.SmtpErrorSuccess)
            {
                return Err.SmtpErrorSmtpSocket;
            }
            // The 354 go-ahead may appear anywhere in the buffer. If it is missing, one more read
            // is made and only a failure of that read aborts; the second reply's text is not
            // checked.
            if (encoding.GetString(buff).IndexOf(StrContinuousRes, System.StringComparison.Ordinal) < 0)
            {
                if (Receive(ref buff, Util.MailBuffsize) != Err.SmtpErrorSuccess)
                {
                    return Err.SmtpErrorFailure;
                }
            }

            Array.Clear(byteCmd, 0, byteCmd.Length);
            Array.Clear(buff, 0, buff.Length);

            strCmd = header;
            byteCmd = encoding.GetBytes(strCmd);

            if (Send(byteCmd, byteCmd.Length) != Err.SmtpErrorSuccess)
            {
                return Err.SmtpErrorSmtpSocket;
            }

            // The part header uses attachFilePath as both the name and the filename parameter
            // values, and the part body is the encoded message text sent below.
            if (!noAttachment)
            {
                var strAppHead = string.Empty;
                strAppHead += string.Format(FmtHeadMultipartSep, _strBoundaryKeyword);
                strAppHead += string.Format(FmtHeadAttach1, attachFilePath);
                strAppHead += FmtHeadContentTransferEncodingB64;
                strAppHead += string.Format(FmtHeadAttach2, attachFilePath);
                strAppHead += StrCrlf;
                byteCmd = encoding.GetBytes(strAppHead);

                if (Send(byteCmd, byteCmd.Length) != Err.SmtpErrorSuccess)
                {
                    return Err.SmtpErrorPopSocket;
                }
            }

            Array.Clear(byteCmd, 0, byteCmd.Length);
            Array.Clear(buff, 0, buff.Length);
            // Base64 with line breaks gives CRLF-separated lines of 76 characters, and the base64
            // alphabet has no '.', so no body line can look like the end-of-data mark. Example:
            // message "Hi" in UTF-8 becomes "SGk=".
            var msgcode = Convert.ToBase64String(encoding.GetBytes(message), Base64FormattingOptions.InsertLineBreaks);
            byteCmd = Encoding.ASCII.GetBytes(msgcode);
            // With an attachment the closing MIME delimiter comes before the end mark, giving
            // CRLF, the 13-dash delimiter with the keyword and "--", then CRLF.CRLF.
            var byteFinish = Encoding.ASCII.GetBytes(noAttachment ? MsgFinishMark : string.Format(FmtHeadMultipartEnd, _strBoundaryKeyword) + MsgFinishMark);
            byteCmd = byteCmd.Concat(byteFinish).ToArray();

            if (Send(byteCmd, byteCmd.Length) != Err.SmtpErrorSuccess)
            {
                return Err.SmtpErrorSmtpSocket;
            }
            if (Receive(ref buff, Util.MailBuffsize) != Err.SmtpErrorSuccess)
            {
                return Err.SmtpErrorSmtpSocket;
            }
            // This reply is the server's verdict on the whole message.
            if (!encoding.GetString(buff).StartsWith("2"))
            {
                return Err.SmtpErrorFailure;
            }

            return Err.SmtpErrorSuccess;
        }

        #region IDisposable Support

        /// <summary>
        /// Frees the stream, the SSL wrapper and the client when reached from Dispose(); the
        /// finalizer passes false, so nothing is touched there.
        /// </summary>
        [SuppressMessage("ReSharper", "UseNullPropagation")]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_tcpClientStream != null)
                {
                    _tcpClientStream.Dispose();
                }

                if (_ssl != null)
                {
                    _ssl.Dispose();
                }

                if (_client != null)
                {
                    _client.Close();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~Smtp()
        {
            Dispose(false);
        }

        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// Sends EHLO, requires a reply starting with '2' that mentions STARTTLS, sends STARTTLS,
        /// requires a '2' reply, then hands the socket to SslConnect. The codes are
        /// SmtpErrorSmtpAccess for a non-2 reply, SmtpErrorCryptNotsupported when STARTTLS is
        /// absent, and SmtpErrorException for a thrown exception; otherwise the handshake's code is
        /// returned.
        /// </summary>
        private int DoTlsEncryption()
        {
            int ret;
            byte[] byteCmd;
            var buff = new byte[Util.MailBuffsize];

            try
            {
                byteCmd = Encoding.ASCII.GetBytes(AuthcmdEhlo);
                ret = Send(byteCmd, byteCmd.Length);
                if (ret != Err.SmtpErrorSuccess)
                {
                    return ret;
                }
                ret = Receive(ref buff, Util.MailBuffsize);
                if (ret != Err.SmtpErrorSuccess)
                {
                    return ret;
                }
                if (!Encoding.ASCII.GetString(buff).StartsWith(EhloSuccesscodePrefix))
                {
                    return Err.SmtpErrorSmtpAccess;
                }
                if (Encoding.ASCII.GetString(buff).IndexOf(EhloResponseStarttls, System.StringComparison.Ordinal) < 0)
                {
                    return Err.SmtpErrorCryptNotsupported;
                }
            }
            catch (Exception e)
            {
                DebugSmtp.ExceptionLog(e);
                return Err.SmtpErrorException;
            }

            try
            {
                Array.Clear(byteCmd, 0, byteCmd.Length);

                byteCmd = Encoding.ASCII.GetBytes(TlscmdStarttls);
                ret = Send(byteCmd, byteCmd.Length);
                if (ret != Err.SmtpErrorSuccess)
                {
                    return ret;
                }
                Array.Clear(buff, 0, buff.Length);
                // The read result is not checked. A read that fails after Clear leaves a zero
                // first byte, which fails the '2' test below.
                Receive(ref buff, Util.MailBuffsize);
                if (!Encoding.ASCII.GetString(buff).StartsWith(StarttlsSuccesscodePrefix))
                {
                    return Err.SmtpErrorSmtpAccess;
                }
            }
            catch (Exception e)
            {
                DebugSmtp.ExceptionLog(e);
                return Err.SmtpErrorException;
            }

            // Not inside a try, so an exception from SslConnect propagates to the caller of
            // OpenConnection.
            _ssl = new SslConnect(_client, _bUseSmtpCertificate, _nTimeout);
            ret = _ssl.HandShake(_strServer);

            if (ret == Err.SmtpErrorSuccess)
            {
                _bUseSslStream = true;
            }

            return ret;
        }

        /// <summary>
        /// Only None and Smtp are handled; Pop3 and any other value give SmtpErrorParameter without
        /// sending anything.
        /// </summary>
        private int DoSmtpAuth()
        {
            int ret;
            switch (_mAuthType)
            {
                case Util.AuthMethodType.SmtpAuthmethodNone:
                    ret = NoneAuthMain();
                    break;
                case Util.AuthMethodType.SmtpAuthmethodSmtp:
                    ret = SmtpAuthMain();
                    break;
                case Util.AuthMethodType.SmtpAuthmethodPop3:
                default:
                    ret = Err.SmtpErrorParameter;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Sends EHLO, upper-cases the reply, and detects mechanisms by substring anywhere in it.
        /// Example: a reply containing "AUTH LOGIN PLAIN" sets bAuth, bLogin and bPlain, so LOGIN
        /// is used.
        /// </summary>
        private int SmtpAuthMain()
        {
            var buff = new byte[Util.MailBuffsize];
            var cmd = Encoding.ASCII.GetBytes(AuthcmdEhlo);
            var ret = Send(cmd, cmd.Length);
            if (ret != Err.SmtpErrorSuccess)
            {
                return ret;
            }

            ret = Receive(ref buff, Util.MailBuffsize);
            if (ret != Err.SmtpErrorSuccess)
            {
                return ret;
            }
            var str = Encoding.ASCII.GetString(buff);
            str = str.ToUpper();

            var bAuth = str.IndexOf(EhloResponseAuth, System.StringComparison.Ordinal) >= 0;
            var bCrammd5 = str.IndexOf(EhloResponseCrammd5, System.StringComparison.Ordinal) >= 0;
            var bLogin = str.IndexOf(EhloResponseLogin, System.StringComparison.Ordinal) >= 0;
            var bPlain = str.IndexOf(EhloResponsePlain, System.StringComparison.Ordinal) >= 0;
            // If AUTH is advertised with none of the three supported mechanisms, the method
            // returns before trying any.
            if (bAuth && !(bCrammd5 | bLogin | bPlain))
            {
                return Err.SmtpErrorAuthNotsupported1;
            }

            try
            {
                var re = new Regex("SIZE *([0-9]+)");
                re.IsMatch(str);
            }
            catch (Exception e)
            {
                DebugSmtp.ExceptionLog(e);
            }

            // Preference order is CRAM-MD5, then LOGIN, then PLAIN, and only the first advertised
            // one is tried.
            if (bAuth)
            {
                if (bCrammd5)
                {
                    ret = DoSmtpAuth_CRAM_MD5();
                }
                else if (bLogin)
                {
                    ret = DoSmtpAuth_LOGIN();
                }
                else
                {
                    ret = DoSmtpAuth_PLAIN();
                }
            }
            else
            {
                // Without an AUTH line, each mechanism is tried in turn until one succeeds; the
                // result is that of the last one tried.
                ret = DoSmtpAuth_CRAM_MD5();
                if (ret != Err.SmtpErrorSuccess)
                {
                    ret = DoSmtpAuth_LOGIN();
                    if (ret != Err.SmtpErrorSuccess)
                    {
                        ret = DoSmtpAuth_PLAIN();
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Sends EHLO and returns the read result; the reply text is not examined.
        /// </summary>
        int NoneAuthMain()
        {
            var buff = new byte[Util.MailBuffsize];
            var cmd = Encoding.ASCII.GetBytes(AuthcmdEhlo);

            var ret = Send(cmd, cmd.Length);
            if (ret != Err.SmtpErrorSuccess)
                return ret;

            return Receive(ref buff, Util.MailBuffsize);
        }

        /// <summary>
        /// Sends AUTH CRAM-MD5, expects a 3xx challenge, and answers with the base64 of the user
        /// name, a space and the digest. A non-3 reply returns SmtpErrorAuthNotsupported, which
        /// lets SmtpAuthMain fall through to LOGIN when no AUTH line was seen.
        /// </summary>
        private int DoSmtpAuth_CRAM_MD5()
        {
            int ret;
            var buff = new byte[Util.MailBuffsize];
            var cmd = Encoding.ASCII.GetBytes(AuthcmdCrammd5);
            if ((ret = Send(cmd, cmd.Length)) != Err.SmtpErrorSuccess)
            {
                return ret;
            }
            if ((ret = Receive(ref buff, Util.MailBuffsize)) != Err.SmtpErrorSuccess)
            {
                return ret;
            }
            if (!Encoding.ASCII.GetString(buff).StartsWith("3"))
            {
                return Err.SmtpErrorAuthNotsupported;
            }
            // Removes the three-digit code and the space, then the trailing zero padding and the
            // CRLF. Example: "334 QUJD\r\n" followed by zeros yields "QUJD".
            var strChallenge = Encoding.ASCII.GetString(buff).Substring(4);
            strChallenge = strChallenge.Trim('\0');
            strChallenge = strChallenge.Replace(StrCrlf, string.Empty);
            var strResponse = CreateChallengeString(strChallenge, _username, _password);
            if (strResponse == null)
            {
                return Err.SmtpErrorAuthFailSmtp;
            }
            cmd = Encoding.ASCII.GetBytes(strResponse + StrCrlf);
            if ((ret = Send(cmd, cmd.Length)) != Err.SmtpErrorSuccess)
            {
                return ret;
            }
            if ((ret = Receive(ref buff, Util.MailBuffsize)) != Err.SmtpErrorSuccess)
            {
                return ret;
            }
            if (!Encoding.ASCII.GetString(buff).StartsWith("2"))
            {
                return Err.SmtpErrorAuthFailSmtp;
            }
            return ret;
        }

        /// <summary>
        /// Decodes the challenge and computes HMAC-MD5 keyed with the ASCII password. It formats
        /// the result as 32 lowercase hex digits, prefixes the user name and a space, and
        /// base64-encodes the whole. Any exception, such as invalid base64 or a null password,
        /// returns null.
        /// </summary>
        private string CreateChallengeString(string challenge, string username, string password)
        {
            try
            {
                var retval = Convert.FromBase64String(challenge);
                var hmac = new System.Security.Cryptography.HMACMD5(Encoding.ASCII.GetBytes(password));
                var retstr = BitConverter.ToString(hmac.ComputeHash(retval)).Replace("-", string.Empty).ToLower();
                retstr = username + " " + retstr;
                return Convert.ToBase64String(Encoding.ASCII.GetBytes(retstr));
            }
            catch (Exception e)
            {
                DebugSmtp.ExceptionLog(e);
            }
            return null;
        }

        /// <summary>
        /// Sends AUTH LOGIN, then the base64 user name and the base64 password as separate lines,
        /// each after a 334 prompt; success needs a final reply starting with '2'. Example: user
        /// name "abc" is sent as "YWJj".
        /// </summary>
        private int DoSmtpAuth_LOGIN()
        {
            var buff = new byte[Util.MailBuffsize];
            var cmd = Encoding.ASCII.GetBytes(AuthcmdLogin);
            int ret;

            if ((ret = Send(cmd, cmd.Length)) != Err.SmtpErrorSuccess)
            {
                return ret;
            }

            if ((ret = Receive(ref buff, Util.MailBuffsize)) != Err.SmtpErrorSuccess)
            {
                return ret;
            }
            // 334 is searched anywhere in the buffer, not only at the reply-code position.
            if (Encoding.ASCII.GetString(buff).IndexOf(StrAuthContinuousRes, System.StringComparison.Ordinal) < 0)
            {
                return Err.SmtpErrorAuthFailSmtp;
            }

            cmd = Encoding.ASCII.GetBytes(Convert.ToBase64String(Encoding.ASCII.GetBytes(_username)) + StrCrlf);
            if ((ret = Send(cmd, cmd.Length)) != Err.SmtpErrorSuccess)
            {
                return ret;
            }
            if ((ret = Receive(ref buff, Util.MailBuffsize)) != Err.SmtpErrorSuccess)
            {
                return ret;
            }
            if (Encoding.ASCII.GetString(buff).IndexOf(StrAuthContinuousRes, System.StringComparison.Ordinal) < 0)
            {
                return Err.SmtpErrorAuthFailSmtp;
            }

            cmd = Encoding.ASCII.GetBytes(Convert.ToBase64String(Encoding.ASCII.GetBytes(_password)) + StrCrlf);
            if ((ret = Send(cmd, cmd.Length)) != Err.SmtpErrorSuccess)
            {
                return ret;
            }
            if ((ret = Receive(ref buff, Util.MailBuffsize)) != Err.SmtpErrorSuccess)
            {
                return ret;
            }
            if (!Encoding.ASCII.GetString(buff).StartsWith("2"))
            {
                return Err.SmtpErrorAuthFailSmtp;
            }
            return ret;
        }

        /// <summary>
        /// Sends AUTH PLAIN and waits for a 3xx prompt. It then sends one base64 line holding user
        /// name, NUL, user name, NUL, password, so the user name fills both the authorization and
        /// authentication fields.
        /// </summary>
        private int DoSmtpAuth_PLAIN()
        {
            int ret;
            var buff = new byte[Util.MailBuffsize];
            try
            {
                var cmd = Encoding.ASCII.GetBytes(AuthcmdPlain);
                if ((ret = Send(cmd, cmd.Length)) != Err.SmtpErrorSuccess)
                {
                    return ret;
                }

                if ((ret = Receive(ref buff, Util.MailBuffsize)) != Err.SmtpErrorSuccess)
                {
                    return ret;
                }
                if (!Encoding.ASCII.GetString(buff).StartsWith("3"))
                {
                    return Err.SmtpErrorAuthFailSmtp;
                }

                // Example: user "u" and password "p" form the bytes 'u',0,'u',0,'p', which encode
                // to "dQB1AHA=".
                var strCmd = _username + "\0" + _username + "\0" + _password;
                strCmd = Convert.ToBase64String(Encoding.ASCII.GetBytes(strCmd)) + StrCrlf;

                cmd = Encoding.ASCII.GetBytes(strCmd);
                if ((ret = Send(cmd, cmd.Length)) != Err.SmtpErrorSuccess)
                {
                    return ret;
                }

                if ((ret = Receive(ref buff, Util.MailBuffsize)) != Err.SmtpErrorSuccess)
                {
                    return ret;
                }
                if (!Encoding.ASCII.GetString(buff).StartsWith("2"))
                {
                    return Err.SmtpErrorAuthFailSmtp;
                }
            }
            catch (Exception e)
            {
                DebugSmtp.ExceptionLog(e);
                return Err.SmtpErrorAuthFailSmtp;
            }
            return ret;
        }

        /// <summary>
        /// Builds the From, To, Subject, MIME-Version, text/plain Content-Type and base64
        /// transfer-encoding lines, ending with the blank line that separates header from body. The
        /// charset parameter is the encoding's BodyName.
        /// </summary>
        private string MakeSimpleSmtpHeader(string strDestMailAddress, string strSubject, Util.Charset charset)
        {
            string strMailHead = string.Empty;

            try
            {
                strMailHead += string.Format(FmtHeadFrom, _fromMailAddress);
                strMailHead += string.Format(FmtHeadTo, strDestMailAddress);
                strMailHead += string.Format(FmtHeadSubj, strSubject);
                strMailHead += FmtHeadMimever;
                strMailHead += string.Format(FmtHeadContenttypeText, GetEncoding(charset).BodyName);
                strMailHead += FmtHeadContentTransferEncodingB64;
                strMailHead += StrCrlf;
            }
            catch (Exception e)
            {
                DebugSmtp.ExceptionLog(e);
                return null;
            }
            return strMailHead;
        }

        /// <summary>
        /// Builds a new keyword into _strBoundaryKeyword and the multipart/mixed header. The text
        /// part's own Content-Type is left out here because SendMail sends the part header next.
        /// </summary>
        private string MakeAttachedSmtpHeader(string strDestMailAddress, string strSubject)
        {
            string strMailHead = string.Empty;

            try
            {
                _strBoundaryKeyword = string.Empty;
                var strVal = new StringBuilder(BoundaryLen);
                int i;
                var seed = 0;
                for (i = 0; i < BoundaryLen; i++)
                {
                    // Each character uses a new Random seeded with its position, 0 through 18.
                    // Example: a value of 12 appends 'C', and a value of 7 appends '7'.
                    var nRand = new Random(seed++).Next(BoundaryRandomMax);
                    if (nRand > 9)
                    {
                        strVal.Append((char)('A' + nRand - 10));
                    }
                    else
                    {
                        strVal.Append((char)('0' + nRand));
                    }
                }

                // Index 11 is the twelfth of the 19 characters; if BoundaryLen were 11 or less
                // this would throw and the method would return null.
                strVal[11] = '-';
                _strBoundaryKeyword = strVal.ToString();
                strMailHead += string.Format(FmtHeadFrom, _fromMailAddress);
                strMailHead += string.Format(FmtHeadTo, strDestMailAddress);
                strMailHead += string.Format(FmtHeadSubj, strSubject);
                strMailHead += FmtHeadMimever;
                strMailHead += string.Format(FmtHeadContenttypeMultipart, _strBoundaryKeyword);
                strMailHead += StrCrlf;
            }
            catch (Exception e)
            {
                DebugSmtp.ExceptionLog(e);
                return null;
            }
            return strMailHead;
        }

        /// <summary>
        /// Wraps the subject as an encoded-word in the charset's encoding; UsAscii and unknown
        /// values return the subject unchanged. Example: "Hi" with Utf8 becomes "=?UTF-8?B?SGk=?=".
        /// Any exception returns null.
        /// </summary>
        private string ConvertSubject(Util.Charset charset, string subject)
        {
            try
            {
                Encoding encoding;
                string strSubJ1;
                switch (charset)
                {
                    case Util.Charset.Iso2022Jp:
                        strSubJ1 = SubjJasubj1;
                        encoding = Encoding.GetEncoding(EncIso2022Jp);
                        break;
                    case Util.Charset.Iso8859_1:
                        strSubJ1 = SubjEusubj1;
                        encoding = Encoding.GetEncoding(EncIso8859_1);
                        break;
                    case Util.Charset.Iso8859_2:
                        strSubJ1 = SubjEesubj1;
                        encoding = Encoding.GetEncoding(EncIso8859_2);
                        break;
                    case Util.Charset.Windows1251:
                        strSubJ1 = SubjRusubj1;
                        encoding = Encoding.GetEncoding(EncWindows1251);
                        break;
                    case Util.Charset.Gb2312:
                        strSubJ1 = SubjChsubj1;
                        encoding = Encoding.GetEncoding(EncGb2312);
                        break;
                    case Util.Charset.Utf8:
                        strSubJ1 = SubjU8Subj1;
                        encoding = Encoding.UTF8;
                        break;
                    case Util.Charset.UsAscii:
                    default:
                        return subject;
                }
                return strSubJ1 + Convert.ToBase64String(encoding.GetBytes(subject)) + SubjFinishMark;
            }
            catch (Exception e)
            {
                DebugSmtp.ExceptionLog(e);
                return null;
            }
        }

        /// <summary>
        /// Logs the bytes as ASCII, then either writes them to the plain stream and waits one
        /// second, or hands them to _ssl with bufflen. The plain path writes buff.Length bytes, and
        /// the one-second wait applies to every command.
        /// </summary>
        private int Send(byte[] buff, int bufflen)
        {
            int ret = Err.SmtpErrorSuccess;
            DebugSmtp.Info("Send: " + Encoding.ASCII.GetString(buff));

            if (_bUseSslStream == false)
            {
                try
                {
                    _tcpClientStream.Write(buff, 0, buff.Length);
                    Task.Delay(1000).Wait();
                }
                catch (Exception e)
                {
                    DebugSmtp.ExceptionLog(e);
                    ret = Err.SmtpErrorSmtpSocket;
                }
            }
            else
            {
                ret = _ssl.Send(buff, bufflen);
            }

            return ret;
        }

        /// <summary>
        /// Waits ALittleTime, then reads chunks of up to bufflen bytes from the plain stream while
        /// DataAvailable reports more, appending them to buff from index 0. buff is passed by ref
        /// because it is replaced by a larger array when the total exceeds bufflen. The SSL path
        /// delegates to _ssl.
        /// </summary>
        private int Receive(ref byte[] buff, int bufflen)
        {
            int ret = Err.SmtpErrorSuccess;

            Task.Delay(ALittleTime).Wait();

            if (_bUseSslStream == false)
            {
                var recebuff = new byte[bufflen];
                var index = 0;
                try
                {
                    int nRecv;
                    do
                    {
                        nRecv = _tcpClientStream.Read(recebuff, 0, bufflen);
                        if (nRecv == 0)
                        {
                            break;
                        }
                        // A chunk whose first byte is a control character is dropped whole, and
                        // control passes to the DataAvailable check.
                        if (recebuff[0] < 0x20)
                        {
                            continue;
                        }
                        // Example: with bufflen 1024, index 1000 and nRecv 100, buff grows to
                        // 1100, keeping its first 1000 bytes, before the copy.
                        if (index + nRecv > bufflen)
                        {
                            Array.Resize(ref buff, index + nRecv);
                        }
                        Array.Copy(recebuff, 0, buff, index, nRecv);
                        index += nRecv;
                    }
                    while (_tcpClientStream.DataAvailable);
                }
                catch (Exception e)
                {
                    DebugSmtp.ExceptionLog(e);
                    ret = Err.SmtpErrorSmtpSocket;
                }
            }
            else
            {
                ret = _ssl.Receive(ref buff, bufflen);
            }

            DebugSmtp.Info("Recv:" + Encoding.ASCII.GetString(buff));

            return ret;
        }

        /// <summary>
        /// Uses the same charset-to-code-page mapping as ConvertSubject; UsAscii and unknown values
        /// fall back to ASCII.
        /// </summary>
        private Encoding GetEncoding(Util.Charset charset)
        {
            Encoding encoding;
            switch (charset)
            {
                case Util.Charset.Iso2022Jp:
                    encoding = Encoding.GetEncoding(EncIso2022Jp);
                    break;
                case Util.Charset.Iso8859_1:
                    encoding = Encoding.GetEncoding(EncIso8859_1);
                    break;
                case Util.Charset.Iso8859_2:
                    encoding = Encoding.GetEncoding(EncIso8859_2);
                    break;
                case Util.Charset.Windows1251:
                    encoding = Encoding.GetEncoding(EncWindows1251);
                    break;
                case Util.Charset.Gb2312:
                    encoding = Encoding.GetEncoding(EncGb2312);
                    break;
                case Util.Charset.Utf8:
                    encoding = Encoding.UTF8;
                    break;
                case Util.Charset.UsAscii:
                default:
                    encoding = Encoding.ASCII;
                    break;
            }
            return encoding;
        }
        #endregion
    }
}
