// Stands in for the game's web server: HTTP on loopback, answering OperWWW, GameWWW, LBSOper and DayTaskWWW from a WebStore.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace Servers
{
    public class WebServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly TextWriter log;
        readonly List<string> served = new List<string>();
        // The god of wealth's draws; a test that needs a known draw sets its own seed.
        public Random Draws = new Random();
        public readonly WebStore Store;
        public string BaseUrl { get; }
        // Every request served, as printed: "web <- POST /friend oper=5&uid=..."
        public string[] Served { get { lock (served) return served.ToArray(); } }

        // port 0 picks a free one; the store defaults to webdata.json.
        public WebServer(int port = 0, TextWriter log = null, WebStore store = null)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            this.log = log ?? Console.Out;
            Store = store ?? WebStore.Load();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Dispose() => listener.Close();

        void Loop()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch (Exception) { return; }
                try { Serve(ctx); }
                catch (Exception e) { log.WriteLine("web error: " + e.Message); ctx.Response.StatusCode = 500; }
                ctx.Response.Close();
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            var ms = new MemoryStream();
            req.InputStream.CopyTo(ms);
            byte[] body = ms.ToArray();
            string path = req.Url.AbsolutePath;
            NameValueCollection q = HttpUtility.ParseQueryString(req.Url.Query);
            string line = "web <- " + req.HttpMethod + " " + req.Url.PathAndQuery;
            if (path == "/upload") line += " (" + body.Length + " bytes)";
            else if (body.Length > 0)
            {
                string form = Encoding.UTF8.GetString(body);
                q.Add(HttpUtility.ParseQueryString(form));
                line += " " + HttpUtility.UrlDecode(form);
            }
            lock (served) served.Add(line);
            log.WriteLine(line);
            object answer;
            lock (Store) answer = Answer(path, q, body);
            byte[] data = answer as byte[] ?? (answer == null ? null : Encoding.UTF8.GetBytes((string)answer));
            if (data == null) { ctx.Response.StatusCode = 404; return; }
            ctx.Response.OutputStream.Write(data, 0, data.Length);
        }

        object Answer(string path, NameValueCollection q, byte[] body)
        {
            if (path.StartsWith("/file/"))
                return Store.files.TryGetValue(path.Substring(6), out var f) ? f : null;
            string uid = q["uid"];
            switch (path)
            {
                case "/upload":
                    string name = "voice/" + uid + "_" + Store.files.Count + ".dat";
                    Store.files[name] = body;
                    return Json(new { result = "0", msg = "", file = BaseUrl + "file/" + name });
                case "/friend": return Friend(int.Parse(q["oper"]), uid, q["fuid"], q["msg"]);
                case "/gift": return Gift(uid, q);
                case "/lbs": return Lbs(int.Parse(q["oper"]), uid, q);
                case "/task":
                    if (!Store.tasks.TryGetValue(uid, out var t)) Store.tasks[uid] = t = new Dictionary<string, long>();
                    foreach (string k in q.AllKeys.Where(k => k != "uid" && k != "pwd"))
                        t[k] = (t.TryGetValue(k, out long n) ? n : 0) + long.Parse(q[k]);
                    return Json(new { result = "0", msg = "", arr8 = t });
            }
            return null;
        }

        static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        static string Json(object o) => JsonSerializer.Serialize(o);
        static string Ret(string result, string msg) => Json(new { result, msg });
        static string List(object rows) => Json(new { result = "0", msg = "", arr8 = rows });

        static string NewHead(WebPlayer p, string none = "") => int.Parse(p.headindx) > 0 ? p.uid + "_" + p.headindx : none;

        object Row(WebPlayer p, WebMessage m, string noHead = "") => new
        {
            p.uid, p.nick, p.head, newhead = NewHead(p, noHead), p.sex,
            msg = m == null ? "" : m.text, time = m == null ? "" : m.time.ToString(), MsgType = m == null ? 0 : m.type,
        };

        string Friend(int oper, string uid, string fuid, string msg)
        {
            WebPlayer f = Store.Player(fuid);
            switch (oper)
            {
                case 2:     // add a friend
                    if (f == null || fuid == uid) return Ret("1", "没有这个玩家");
                    if (Store.IsFriend(uid, fuid)) return Ret("1", "已经是好友了");
                    Store.friends.Add(new[] { uid, fuid });
                    return Ret("0", "添加好友成功");
                case 3:     // delete a friend
                    if (Store.friends.RemoveAll(p => p.Contains(uid) && p.Contains(fuid)) == 0) return Ret("1", "不是好友");
                    return Ret("0", "删除好友成功");
                case 5:     // chat: msg is the client's "υσξ"-joined record, [4] text or voice url, [8] 1 text / 2 voice
                    if (f == null) return Json(new { result = "1", msg = "没有这个玩家", arr0 = "5", arr1 = uid });
                    string[] v = msg.Split("υσξ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    long now = Now;
                    Store.messages.Add(new WebMessage { from = uid, to = fuid, text = v.Length >= 9 ? v[4] : msg, type = v.Length >= 9 ? int.Parse(v[8]) : 1, time = now });
                    return Json(new { result = "0", msg = "", arr0 = "5", arr1 = uid, arr8 = new { stime = now.ToString() } });
                case 6:     // look up a player
                    if (f == null) return Ret("0", "没有这个玩家");
                    return List(new[] { new { f.uid, f.head, f.headindx, f.nick } });
                case 10:    // msg "0": the chat with fuid was opened, its unread messages come back (newest first, in the client's record form) and are read; else a mail message
                    if (msg == "0")
                    {
                        List<WebMessage> unread = Store.messages.FindAll(m => m.from == fuid && m.to == uid && !m.read);
                        unread.ForEach(m => m.read = true);
                        return List(Enumerable.Reverse(unread).Select(m => new { msg = string.Join("υσξ", f.nick, f.head, 0, m.time, m.text, f.uid, f.coin, 0, m.type, NewHead(f, "null")), stime = m.time.ToString() }).ToList());
                    }
                    if (f == null) return Ret("1", "没有这个玩家");
                    Store.messages.Add(new WebMessage { from = uid, to = fuid, text = msg, type = 1, time = Now });
                    return Ret("0", "消息已发送");
                case 20:    // friend list, msg = the last unread message from each
                    return List(Store.friends.Where(p => p.Contains(uid)).Select(p => Store.Player(p[0] == uid ? p[1] : p[0])).Where(p => p != null)
                        .Select(p => Row(p, Store.messages.LastOrDefault(m => m.from == p.uid && m.to == uid && !m.read))).ToList());
                case 21:    // mail: messages to me, newest first
                    return List(Store.messages.Where(m => m.to == uid && Store.Player(m.from) != null).OrderByDescending(m => m.time)
                        .Select(m => Row(Store.Player(m.from), m, "null")).ToList());
                case 22:    // gifts I sent
                    return List(Store.gifts.Where(g => g.from == uid).OrderByDescending(g => g.time)
                        .Select(g => new { g.toolid, ToNick = Store.Player(g.to)?.nick, sendt = g.time.ToString() }).ToList());
                case 23:    // gifts fuid received
                    return List(Store.gifts.Where(g => g.to == fuid).OrderByDescending(g => g.time)
                        .Select(g => new { uid = g.from, nick = Store.Player(g.from)?.nick, g.toolid, g.count, time = g.time.ToString() }).ToList());
            }
            return Ret("1", "未知操作");
        }

        string Gift(string uid, NameValueCollection q)
        {
            if (Store.Player(q["fuid"]) == null) return Ret("1", "没有这个玩家");
            if (q["buy"] == "1")
            {
                WebPlayer me = Store.Player(uid);
                long price = long.Parse(q["coinval"]);
                bool points = q["cointype"] == "1";
                if (me == null || (points ? me.points : me.coin) < price) return Ret("1", points ? "积分不足" : "金币不足");
                if (points) me.points -= price; else me.coin -= price;
            }
            Store.gifts.Add(new WebGift { from = uid, to = q["fuid"], toolid = q["toolid"], count = 1, time = Now });
            return Ret("0", "礼物已送出");
        }

        string Lbs(int oper, string uid, NameValueCollection q)
        {
            WebPlayer me = Store.Player(uid);
            if (me == null) return Ret("1", "没有这个玩家");
            double x = double.TryParse(q["x"], out double qx) ? qx : me.x, y = double.TryParse(q["y"], out double qy) ? qy : me.y;
            switch (oper)
            {
                case 1:     // promotion
                    if (string.IsNullOrEmpty(q["msg"])) return Ret("1", "推广内容为空");
                    Store.promotions.Add(new WebPromotion { uid = uid, msg = q["msg"], failuretime = q["failuretime"] });
                    return Ret("0", "推广已发布");
                case 3:     // god of wealth: result 0 = won (msg = "amount_coinIndex"), 1 = no win, 2 = too many times, 3 = coins short
                    Store.caishenTimes.TryGetValue(uid, out int times);
                    if (times >= Store.caishen.maxTimes) return Ret("2", "今日次数已用完");
                    long cost = long.Parse(q["cost"]);
                    if (me.coin < cost) return Ret("3", "金币不足");
                    me.coin -= cost;
                    Store.caishenTimes[uid] = times + 1;
                    if (Draws.NextDouble() >= Store.caishen.odds) return Ret("1", "没有中奖");
                    me.coin += long.Parse(Store.caishen.prize.Split('_')[0]);
                    return Ret("0", Store.caishen.prize);
                case 4:     // players nearby
                    return List(Store.players.Where(p => p.uid != uid).Select(p => new
                    {
                        p.uid, p.nick, p.head, newhead = NewHead(p), p.sex,
                        distance = Distance(x, y, p.x, p.y), lng = p.x, lat = p.y,
                    }).OrderBy(p => p.distance).ToList());
                case 5:     // QPS places nearby
                    return List(Store.qps.Select(p => new { p.uid, p.nick, ActName = p.actName, QPSVIP = p.vip, distance = Distance(x, y, p.x, p.y), lng = p.x, lat = p.y })
                        .OrderBy(p => p.distance).ToList());
            }
            return Ret("1", "未知操作");
        }

        // Metres between two longitude/latitude points.
        static double Distance(double x1, double y1, double x2, double y2)
        {
            double r = Math.PI / 180, a = Math.Pow(Math.Sin((y2 - y1) * r / 2), 2) + Math.Cos(y1 * r) * Math.Cos(y2 * r) * Math.Pow(Math.Sin((x2 - x1) * r / 2), 2);
            return Math.Round(12742000 * Math.Asin(Math.Sqrt(a)));
        }
    }
}
