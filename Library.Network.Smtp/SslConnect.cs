/*
 * Wraps an already connected TcpClient in a TLS stream and offers send and receive calls that
 * return Err codes instead of throwing. HandShake must run first, because it creates the SslStream
 * that Send, Receive, Close and Dispose all use. Each caught failure is logged through DebugSmtp
 * and reported as SmtpErrorSmtpSocket, except an IOException during Receive.
 */
using System;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

namespace Library.Network.Smtp
{
    public class SslConnect : IDisposable
    {
        #region SslConnect
        public SslConnect(TcpClient client, bool bUseCertificate, int nTimeout)
        {
            _client = client;
            _bUseCertificate = bUseCertificate;
            _nTimeout = nTimeout;
        }

        /// <summary>
        /// With certificate checking on, any SslPolicyErrors flag, such as a name mismatch or an
        /// untrusted chain, rejects the server and makes AuthenticateAsClient throw.
        /// </summary>
        private bool ValidateServerCertificateCallBack(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (_bUseCertificate)
            {
                if (SslPolicyErrors.None == sslPolicyErrors)
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        public int HandShake(string hostName)
        {
            int ret = Err.SmtpErrorSuccess;
            try
            {
                // Passing false for leaveInnerStreamOpen means that closing or disposing this
                // stream also closes the client's network stream; both timeouts are in
                // milliseconds.
                _sslStream = new SslStream(_client.GetStream(), false, ValidateServerCertificateCallBack)
                {
                    WriteTimeout = _nTimeout,
                    ReadTimeout = _nTimeout
                };

                _sslStream.AuthenticateAsClient(hostName);
            }
            catch (Exception e)
            {
                DebugSmtp.ExceptionLog(e);
                ret = Err.SmtpErrorSmtpSocket;
            }
            return ret;
        }

        /// <summary>
        /// Writes the first bufflen bytes of buff; a bufflen larger than buff makes Write throw,
        /// which is reported as SmtpErrorSmtpSocket.
        /// </summary>
        public int Send(byte[] buff, int bufflen)
        {
            int ret = Err.SmtpErrorSuccess;

            if (buff == null || bufflen <= 0)
            {
                return Err.SmtpErrorParameter;
            }

            try
            {
                _sslStream.Write(buff, 0, bufflen);
            }
            catch (Exception e)
            {
                DebugSmtp.ExceptionLog(e);
                ret = Err.SmtpErrorSmtpSocket;
            }
            return ret;
        }

        /// <summary>
        /// Reads until the socket reports no pending bytes, appending into buff and replacing it
        /// through the ref parameter when the data outgrows bufflen; the caller gets no byte count.
        /// </summary>
        public int Receive(ref byte[] buff, int bufflen)
        {
            int ret = Err.SmtpErrorSuccess;
            var recebuff = new byte[bufflen];
            var index = 0;

            if (buff == null || bufflen <= 0)
            {
                return Err.SmtpErrorParameter;
            }
            // An IOException, such as a read timeout, ends reading silently and still returns
            // success with whatever was already copied.
            try
            {
                do
                {
                    var nRecv = _sslStream.Read(recebuff, 0, bufflen);

                    if (nRecv == 0)
                        break;

                    // A chunk whose first byte is a control character is dropped whole, and
                    // continue jumps to the DataAvailable check rather than to the loop start.
                    if (recebuff[0] < 0x20)
                    {
                        continue;
                    }

                    // Example: with bufflen 1500, a first read of 1000 bytes sets index to 1000; a
                    // second read of 800 needs 1800, so buff is resized to exactly 1800.
                    if (index + nRecv > bufflen)
                    {
                        Array.Resize(ref buff, index + nRecv);
                    }

                    Array.Copy(recebuff, 0, buff, index, nRecv);
                    index += nRecv;
                }
                while (_client.GetStream().DataAvailable);
            }
            catch (System.IO.IOException)
            {
            }
            catch (Exception e)
            {
                DebugSmtp.ExceptionLog(e);
                ret = Err.SmtpErrorSmtpSocket;
            }

            return ret;
        }

        public void Close()
        {
            try
            {
                _sslStream.Close();
            }
            catch (Exception e)
            {
                DebugSmtp.ExceptionLog(e);
            }
        }
        #endregion

        #region protected IDisposable Members

        /// <summary>
        /// Only the explicit Dispose path releases the stream and the client; the finalizer's call
        /// does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _sslStream.Dispose();
                _client?.Close();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~SslConnect()
        {
            Dispose(false);
        }

        #endregion

        #region Parameters
        private SslStream _sslStream;
        private readonly bool _bUseCertificate;
        private readonly TcpClient _client;
        private readonly int _nTimeout;
        #endregion
    }
}
