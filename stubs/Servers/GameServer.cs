// Stands in for the game server (TCP, loopback only): prints the frames the client sends, sends the frames its operator types; keeps no game rules.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Servers
{
    public class GameServer : IDisposable
    {
        // Layout of each message the client sends (b byte, h int16, i int32, l int64, s string), as the README table says.
        public static readonly Dictionary<string, string> ClientLayouts = new Dictionary<string, string>
        {
            ["2-11"] = "biibbi", ["2-74"] = "iiiiis", ["3-1"] = "bii",
            ["4-1"] = "b", ["4-10"] = "b", ["4-11"] = "b", ["4-13"] = "bbbb", ["4-21"] = "bbbb", ["4-22"] = "bb", ["4-100"] = "b",
        };

        public int Port { get; }
        readonly TcpListener listener;
        readonly TextWriter log;
        readonly List<string> received = new List<string>();
        readonly ManualResetEventSlim connected = new ManualResetEventSlim();
        TcpClient client;
        volatile bool running = true;

        public GameServer(int port = 0, TextWriter log = null)
        {
            this.log = log ?? Console.Out;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        /// <summary>Decoded frames the client sent, e.g. "4-21 b:0 b:1 b:5 b:0", in order.</summary>
        public List<string> Received { get { lock (received) return new List<string>(received); } }

        /// <summary>Waits until a decoded frame matches; returns it, or null after the timeout.</summary>
        public string WaitFor(Func<string, bool> match, int timeoutMs = 3000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            lock (received)
            {
                while (true)
                {
                    string hit = received.Find(l => match(l));
                    if (hit != null) return hit;
                    int left = (int)(end - DateTime.Now).TotalMilliseconds;
                    if (left <= 0) return null;
                    Monitor.Wait(received, left);
                }
            }
        }

        /// <summary>Sends a frame typed as "C S b:N h:N i:N l:N s:text" (a string runs to the next field).</summary>
        public void Send(string line)
        {
            string[] t = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var body = new MemoryStream();
            for (int k = 2; k < t.Length; k++)
            {
                string v = t[k].Substring(2);
                switch (t[k][0])
                {
                    case 'b': body.WriteByte(byte.Parse(v)); break;
                    case 'h': Put(body, 2, short.Parse(v)); break;
                    case 'i': Put(body, 4, int.Parse(v)); break;
                    case 'l': Put(body, 8, long.Parse(v)); break;
                    case 's':
                        while (k + 1 < t.Length && !(t[k + 1].Length >= 2 && t[k + 1][1] == ':' && "bhils".IndexOf(t[k + 1][0]) >= 0))
                            v += " " + t[++k];
                        byte[] s = Encoding.UTF8.GetBytes(v);
                        Put(body, 2, s.Length);
                        body.Write(s);
                        break;
                    default: throw new FormatException("unknown field " + t[k]);
                }
            }
            Send(byte.Parse(t[0]), byte.Parse(t[1]), body.ToArray());
        }

        /// <summary>Sends one frame to the connected client (waits up to 5 s for one).</summary>
        public void Send(byte cmd, byte scmd, byte[] body)
        {
            if (!connected.Wait(5000)) throw new InvalidOperationException("no client connected");
            byte[] f = new byte[6 + body.Length];
            BinaryPrimitives.WriteInt32LittleEndian(f, 2 + body.Length);
            f[4] = cmd;
            f[5] = scmd;
            body.CopyTo(f, 6);
            lock (this) client.GetStream().Write(f);
        }

        static void Put(Stream s, int size, long v)
        {
            for (int i = 0; i < size; i++) s.WriteByte((byte)(v >> (8 * i)));
        }

        /// <summary>Decodes a frame (cmd, scmd, body) by ClientLayouts; bytes past the layout show as b:N.</summary>
        public static string Decode(byte[] f)
        {
            string key = f[0] + "-" + f[1];
            var sb = new StringBuilder(key);
            int p = 2;
            ClientLayouts.TryGetValue(key, out string layout);
            foreach (char c in layout ?? "")
            {
                if (p >= f.Length) break;
                switch (c)
                {
                    case 'b': sb.Append(" b:").Append(f[p]); p += 1; break;
                    case 'h': sb.Append(" h:").Append(BinaryPrimitives.ReadInt16LittleEndian(f.AsSpan(p))); p += 2; break;
                    case 'i': sb.Append(" i:").Append(BinaryPrimitives.ReadInt32LittleEndian(f.AsSpan(p))); p += 4; break;
                    case 'l': sb.Append(" l:").Append(BinaryPrimitives.ReadInt64LittleEndian(f.AsSpan(p))); p += 8; break;
                    case 's':
                        int n = BinaryPrimitives.ReadInt16LittleEndian(f.AsSpan(p));
                        sb.Append(" s:").Append(Encoding.UTF8.GetString(f, p + 2, n)); p += 2 + n; break;
                }
            }
            for (; p < f.Length; p++) sb.Append(" b:").Append(f[p]);
            return sb.ToString();
        }

        void AcceptLoop()
        {
            try
            {
                while (running)
                {
                    TcpClient c = listener.AcceptTcpClient();
                    lock (this) { client?.Close(); client = c; }
                    connected.Set();
                    new Thread(() => ReadLoop(c)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void ReadLoop(TcpClient c)
        {
            try
            {
                NetworkStream s = c.GetStream();
                byte[] head = new byte[4];
                while (true)
                {
                    s.ReadExactly(head);
                    byte[] f = new byte[BinaryPrimitives.ReadInt32LittleEndian(head)];
                    s.ReadExactly(f);
                    string line = Decode(f);
                    log.WriteLine("client -> " + line);
                    lock (received) { received.Add(line); Monitor.PulseAll(received); }
                }
            }
            catch (Exception) { }
        }

        public void Dispose()
        {
            running = false;
            listener.Stop();
            lock (this) client?.Close();
        }
    }
}
