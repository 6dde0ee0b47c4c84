/*
 * Opens a blocking TCP connection and starts a background thread that reads length-prefixed frames
 * and enqueues each payload. MessageLogic drains the queue on Unity's main thread. Send writes
 * whole prebuilt frames under a lock, so sends from different threads do not interleave.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace ClientSocket.GameNet
{
    /// <summary>
    /// 游戏服务器的 TCP 连接: 帧 = [int32 长度][byte cmd][byte scmd][body], 小端; 接收线程把帧 (不含长度) 放进队列
    /// </summary>
    public class GameSocket
    {
        public ConcurrentQueue<byte[]> Frames = new ConcurrentQueue<byte[]>();
        private TcpClient client;
        private NetworkStream stream;

        public void Connect(string host, int port)
        {
            client = new TcpClient();
            client.Connect(host, port);
            stream = client.GetStream();
            Thread t = new Thread(Receive);
            // A background thread does not keep the process running on exit.
            t.IsBackground = true;
            t.Start();
        }

        public void Send(byte[] frame)
        {
            lock (this)
            {
                stream.Write(frame, 0, frame.Length);
            }
        }

        public void Close()
        {
            client.Close();
        }

        private void Receive()
        {
            try
            {
                byte[] head = new byte[4];
                while (true)
                {
                    // ReadExactly throws when the stream ends or the socket closes, which ends the
                    // loop and the thread through the catch.
                    stream.ReadExactly(head, 0, 4);
                    // The length covers cmd, scmd and body but not the four prefix bytes
                    // themselves.
                    byte[] frame = new byte[BinaryPrimitives.ReadInt32LittleEndian(head)];
                    stream.ReadExactly(frame, 0, frame.Length);
                    Frames.Enqueue(frame);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("GameSocket: closed (" + e.Message + ")");
            }
        }
    }
}
