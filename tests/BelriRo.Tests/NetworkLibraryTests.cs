/*
 * Checks a raw TCP print-port client and an SMTP client against servers that each test starts
 * itself on the loopback interface. The print-port tests check the file bytes that reach the
 * listener, the reply that comes back, and the result code: 0 on success, -1 when the peer stays
 * silent or nobody listens. The SMTP tests talk to SmtpSink and read its recorded mails back
 * through WaitFor. They check addresses, the base64 body, a refused DATA, and attachment line
 * lengths. Both listening print-port tests bind port 9100, so each stops its listener in finally.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Library.Network.Smtp;
using Xunit;

namespace BelriRo.Tests
{
    public class NetworkLibraryTests
    {
        [Fact]
        public void P9100_SendsTheFileAndHandsBackTheReply()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "@PJL INFO STATUS\r\n");
            // Send is given no port, only a file, a buffer and a host, so the listener sits on
            // port 9100.
            var listener = new TcpListener(IPAddress.Loopback, 9100);
            listener.Start();
            var server = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var buf = new byte[256];
                    // One Read is enough for the 18-byte request. The server task returns what it
                    // read, so the test can compare it with the file.
                    var n = stream.Read(buf, 0, buf.Length);
                    var reply = Encoding.ASCII.GetBytes("CODE=10001");
                    stream.Write(reply, 0, reply.Length);
                    return Encoding.ASCII.GetString(buf, 0, n);
                }
            });
            try
            {
                // The buffer is larger than the 10-byte reply, so the check below uses StartsWith
                // rather than equality.
                var received = new byte[64];
                var ret = new Library.Network.P9100.P9100().Send(file, ref received, "127.0.0.1");
                Assert.Equal(0, ret);
                Assert.Equal("@PJL INFO STATUS\r\n", server.Result);
                Assert.StartsWith("CODE=10001", Encoding.ASCII.GetString(received));
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public async Task P9100_FileToAPrinterThatNeverAnswersTimesOut()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "@PJL INFO STATUS\r\n");
            var listener = new TcpListener(IPAddress.Loopback, 9100);
            listener.Start();
            // The connection is accepted but never read from or written to, so Send waits for a
            // reply that never arrives.
            var accepted = listener.AcceptTcpClientAsync();
            try
            {
                var received = new byte[16];
                var send = Task.Run(() => new Library.Network.P9100.P9100().Send(file, ref received, "127.0.0.1"));
                // Racing Send against a 10-second delay makes the test fail instead of hang if
                // Send never gives up.
                Assert.Same(send, await Task.WhenAny(send, Task.Delay(10000)));
                Assert.Equal(-1, await send);
            }
            finally
            {
                (await accepted).Close();
                listener.Stop();
            }
        }

        [Fact]
        public void P9100_NoListenerIsAnError()
        {
            var file = Path.GetTempFileName();
            var received = new byte[16];
            Assert.Equal(-1, new Library.Network.P9100.P9100().Send(file, ref received, "127.0.0.3"));
        }

        [Fact]
        public void Smtp_SendsAMailTheServerReceives()
        {
            using (var sink = new SmtpSink())
            using (var smtp = new Smtp("127.0.0.1", sink.Port, 5000, "printer@example.com"))
            {
                // Both mails go over one opened connection, which checks that the session can be
                // reused.
                Assert.Equal(Err.SmtpErrorSuccess, smtp.OpenConnection());
                Assert.Equal(Err.SmtpErrorSuccess, smtp.SendMail("Toner low", "Device status", "admin@example.com", Util.Charset.UsAscii));
                Assert.Equal(Err.SmtpErrorSuccess, smtp.SendMail("Toner low", "Device status", "second@example.com", Util.Charset.UsAscii));
                smtp.CloseConnection();
                // WaitFor(2) blocks until the sink has recorded both mails.
                var mails = sink.WaitFor(2);
                Assert.Equal(2, mails.Count);
                Assert.Contains("<printer@example.com>", mails[0].From);
                Assert.Equal(new[] { "<admin@example.com>", "<second@example.com>" }, mails.Select(m => m.To.Single()).ToArray());
                // The last line of the trimmed DATA is taken as the base64 text body.
                var body = mails[0].Data.Trim().Split('\n').Last();
                Assert.Equal("Toner low", Encoding.ASCII.GetString(System.Convert.FromBase64String(body)));
                Assert.Contains("Device status", mails[0].Data);
            }
        }

        [Fact]
        public void Smtp_AMailTheServerRefusesIsNotReportedSent()
        {
            // DataReply makes the sink reject the message after DATA, while the connection still
            // opens normally.
            using (var sink = new SmtpSink { DataReply = "554 refused" })
            using (var smtp = new Smtp("127.0.0.1", sink.Port, 5000, "printer@example.com"))
            {
                Assert.Equal(Err.SmtpErrorSuccess, smtp.OpenConnection());
                Assert.Equal(Err.SmtpErrorFailure, smtp.SendMail("Toner low", "Device status", "admin@example.com", Util.Charset.UsAscii));
                smtp.CloseConnection();
            }
        }

        [Fact]
        public void Smtp_AttachmentGoesInShortLines()
        {
            // 140 lines of 29 characters make 4060 bytes, which is 5416 base64 characters. That
            // would be far over the limit if sent on one line.
            var attachment = string.Concat(Enumerable.Repeat("2024-01-01,E00000001A,00001\r\n", 140));
            using (var sink = new SmtpSink())
            using (var smtp = new Smtp("127.0.0.1", sink.Port, 5000, "printer@example.com"))
            {
                Assert.Equal(Err.SmtpErrorSuccess, smtp.OpenConnection());
                Assert.Equal(Err.SmtpErrorSuccess, smtp.SendMail(attachment, "Device log", "admin@example.com", Util.Charset.UsAscii, "machinelog.csv"));
                smtp.CloseConnection();
                var lines = sink.WaitFor(1).Single().Data.Split('\n').Select(l => l.TrimEnd('\r')).ToList();
                // 998 characters, not counting CRLF, is the SMTP line limit.
                Assert.All(lines, l => Assert.True(l.Length <= 998));
                // Skips the Content-Disposition line and the line after it, then collects base64
                // lines until the next boundary marker.
                var body = lines.SkipWhile(l => !l.StartsWith("Content-Disposition")).Skip(2).TakeWhile(l => !l.StartsWith("--"));
                Assert.Equal(Encoding.ASCII.GetBytes(attachment), System.Convert.FromBase64String(string.Concat(body)));
                // The multipart body ends with the closing delimiter of its boundary.
                var boundary = lines.Single(l => l.StartsWith("Content-Type: multipart")).Split('"')[1];
                // The boundary is read from the quoted parameter of the multipart Content-Type
                // header.
                Assert.Equal("--" + boundary + "--", lines.Last(l => l != ""));
            }
        }
    }
}
