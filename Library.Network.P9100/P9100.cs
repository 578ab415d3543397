/*
 * Sends a raw byte payload to a host on TCP port 9100 and reads back one reply into the caller's
 * buffer. The payload comes either from a whole file or from a byte array. Each call opens its own
 * connection, applies the timeout properties, writes, does a single read and closes. Both
 * overloads return 0 on success and -1 on any caught exception, closing the client first if one
 * was created.
 */
using System;
using System.Net.Sockets;
using System.IO;

namespace Library.Network.P9100
{
    public class P9100
    {
        public int WriteTimeout { get; set; }
        public int ReadTimeout { get; set; }

        /// <summary>
        /// Both timeouts default to 3000 ms. Each Send reads them when it connects, so a change
        /// affects only later calls.
        /// </summary>
        public P9100()
        {
            WriteTimeout = 3000;
            ReadTimeout = 3000;
        }

        /// <summary>
        /// The reply is copied to the start of replyBuffer, and its length is not reported.
        /// </summary>
        public int Send(string file, ref byte[] replyBuffer, string ip)
        {
            TcpClient c = null;
            try
            {
                {
                    // The constructor connects synchronously, and a refused or unresolvable host
                    // throws into the outer catch.
                    c = new TcpClient(ip, 9100);
                    //建立网络流对象
                    var stream = c.GetStream();
                    // If a write or read runs past these millisecond limits, it throws and the
                    // method returns -1.
                    stream.WriteTimeout = WriteTimeout;
                    stream.ReadTimeout = ReadTimeout;

                    FileStream fsSend;
                    try
                    {
                        //建立文件读取流
                        fsSend = new FileStream(file, FileMode.Open, FileAccess.Read);
                    }
                    catch (Exception)
                    {
                        // This return skips the outer catch, so the client must be closed here.
                        c.Close();
                        return -1;
                    }
                    // The whole file is held in memory, so a 2048-byte file gives a 2048-byte
                    // array.
                    var data = new Byte[fsSend.Length];
                    //从文件中读取二进制数据
                    fsSend.Read(data, 0, data.Length);
                    fsSend.Close();

                    //发送数据
                    stream.Write(data, 0, data.Length);
                    //接收打印机发送的数据
                    stream.Read(replyBuffer, 0, replyBuffer.Length);
                    stream.Close();
                    c.Close();

                    return 0;
                }
            }
            catch (Exception)
            {
                try
                {
                    // The client is still null if the connection failed. Errors from closing are
                    // ignored, so the result stays -1.
                    c?.Close();
                }
                catch (Exception)
                {
                }
               return -1;
            }
        }
        /// <summary>
        /// Null data or a null replyBuffer is caught and returns -1.
        /// </summary>
        public int Send(byte[] data, ref byte[] replyBuffer, string ip)
        {
            TcpClient c = null;
            try
            {
                {
                    c = new TcpClient(ip, 9100);
                    //建立网络流对象
                    var stream = c.GetStream();
                    stream.WriteTimeout = WriteTimeout;
                    stream.ReadTimeout = ReadTimeout;

                    //发送数据
                    stream.Write(data, 0, data.Length);
                    //接收打印机发送的数据
                    stream.Read(replyBuffer, 0, replyBuffer.Length);
                    stream.Close();
                    c.Close();

                    return 0;
                }
            }
            catch (Exception)
            {
                try
                {
                    c?.Close();
                }
                catch (Exception)
                {
                }
                return -1;
            }
        }
    }
}
