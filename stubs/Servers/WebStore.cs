// Stands in for the game's web server: its in-memory store (players, friends, messages, gifts, files ...), seeded from webdata.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Servers
{
    public class WebPlayer { public string uid, nick, head, headindx; public int sex; public double x, y; public long coin, points; }
    public class WebMessage { public string from, to, text; public int type; public long time; public bool read; }
    public class WebGift { public string from, to, toolid; public int count; public long time; }
    public class WebQps { public string uid, nick, actName; public int vip; public double x, y; }
    public class WebPromotion { public string uid, msg, failuretime; }
    public class WebCaishen { public double odds; public string prize; public int maxTimes; }

    public class WebStore
    {
        public List<WebPlayer> players = new List<WebPlayer>();
        public List<string[]> friends = new List<string[]>();
        public List<WebMessage> messages = new List<WebMessage>();
        public List<WebGift> gifts = new List<WebGift>();
        public List<WebQps> qps = new List<WebQps>();
        public Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();   // base64 in the data file
        public WebCaishen caishen = new WebCaishen();
        public List<WebPromotion> promotions = new List<WebPromotion>();
        public Dictionary<string, int> caishenTimes = new Dictionary<string, int>();
        public Dictionary<string, Dictionary<string, long>> tasks = new Dictionary<string, Dictionary<string, long>>();

        // The data file beside the assembly unless another is named.
        public static WebStore Load(string path = null)
        {
            path = path ?? Path.Combine(AppContext.BaseDirectory, "webdata.json");
            return JsonSerializer.Deserialize<WebStore>(File.ReadAllText(path), new JsonSerializerOptions { IncludeFields = true });
        }

        public WebPlayer Player(string uid) => players.Find(p => p.uid == uid);
        public bool IsFriend(string a, string b) => friends.Exists(f => f[0] == a && f[1] == b || f[0] == b && f[1] == a);
    }
}
