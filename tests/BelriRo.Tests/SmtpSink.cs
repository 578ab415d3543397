/*
 * Runs a loopback SMTP listener for tests. The constructor binds a port and starts an accept
 * thread, and each connection gets its own thread that answers commands. At the end of each DATA,
 * that thread adds a Mail to the shared Mails list under a lock. Tests read the list through
 * WaitFor, which polls and returns a copy, and Dispose stops the listener, which ends the accept
 * loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace BelriRo.Tests
{
    /// <summary>A minimal SMTP server on 127.0.0.1 that keeps every message it is given.</summary>
    public sealed class SmtpSink : IDisposable
    {
        public class Mail
        {
            public string From;
            public List<string> To = new List<string>();
            public string Data;
        }

        private readonly TcpListener _listener;
        private readonly Thread _thread;
        public readonly List<Mail> Mails = new List<Mail>();
        public int Port { get; }
        // The reply to the end of a mail's data; a refusing server answers 5xx.
        public string DataReply = "250 queued";

        /// <summary>
        /// With the default port 0 the system picks a free port, which Port reads back from the
        /// bound endpoint once Start has run.
        /// </summary>
        public SmtpSink(int port = 0)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        /// <summary>Waits until count mails have arrived or the time is up.</summary>
        public List<Mail> WaitFor(int count, int ms = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                // Returns a copy so callers can enumerate it while connection threads keep adding;
                // it may hold more than count.
                lock (Mails) if (Mails.Count >= count) return new List<Mail>(Mails);
                Thread.Sleep(50);
            }
            // On timeout the copy may hold fewer than count mails, so callers must check its size.
            lock (Mails) return new List<Mail>(Mails);
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    // Stopping the listener in Dispose makes this call throw, and the empty catch
                    // ends the loop and the thread.
                    var client = _listener.AcceptTcpClient();
                    new Thread(() => Talk(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        private void Talk(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 sink ready");
                var mail = new Mail();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Verbs are matched on the first four characters, case-insensitively; shorter
                    // lines are compared whole.
                    var verb = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                    if (verb == "EHLO" || verb == "HELO") writer.WriteLine("250 sink");
                    else if (verb == "MAIL") { mail.From = line.Substring(line.IndexOf(':') + 1).Trim(); writer.WriteLine("250 OK"); }
                    else if (verb == "RCPT") { mail.To.Add(line.Substring(line.IndexOf(':') + 1).Trim()); writer.WriteLine("250 OK"); }
                    else if (verb == "DATA")
                    {
                        writer.WriteLine("354 go on");
                        var data = new StringBuilder();
                        while ((line = reader.ReadLine()) != null && line != ".") data.AppendLine(line);
                        mail.Data = data.ToString();
                        // The mail is stored before DataReply is sent, so it is kept even when
                        // DataReply is a 5xx refusal; a fresh Mail then serves the next
                        // transaction on the same connection.
                        lock (Mails) Mails.Add(mail);
                        mail = new Mail();
                        writer.WriteLine(DataReply);
                    }
                    else if (verb == "QUIT") { writer.WriteLine("221 bye"); return; }
                    else writer.WriteLine("250 OK");
                }
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
