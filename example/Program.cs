// The start: does the host's part. Starts the server stand-ins in-process, builds the scenes as Unity's scene loading
// would, connects, runs frames in simulated time and takes commands from standard input, one a line.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using Servers;
using UnityEngine;

public static class Program
{
    public static GameServer Game;
    public static WebServer Web;

    public static void Main(string[] args)
    {
        Start(GameConfig.GameServerPort, new Uri(GameConfig.WebUrl).Port);
        string line;
        while ((line = Console.ReadLine()) != null)
            Command(line.Trim());
        Game.Dispose();
        Web.Dispose();
    }

    public static void Start(int gamePort, int webPort)
    {
        Engine.Reset();
        Engine.DumpNote = c => c is Majiang m && m.color == MjColor.select ? "marked" : null; // tiles marked by a hover
        Game = new GameServer(gamePort);
        Web = new WebServer(webPort);
        GameConfig.GameServerPort = Game.Port;
        GameConfig.WebUrl = Web.BaseUrl;
        Scene.BuildTable();
        Scene.BuildLbs();
        Scene.Frames.SetActive(true);
        Scene.Table.SetActive(true);
        Scene.Lbs.SetActive(true);
        MessageManage.Connect();
        Engine.Run(0.5f);
    }

    public static void Command(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
            return;
        switch (w[0])
        {
            case "server" when w.Length > 2:
                Game.Send(line.Substring(7));
                var watch = Stopwatch.StartNew();
                while (MessageManage.Socket.Frames.IsEmpty && watch.ElapsedMilliseconds < 2000) { }
                Engine.Step();
                break;
            case "send" when w.Length > 2:
                var go = Scene.Find(w[1]);
                if (go == null)
                    Console.WriteLine("no object " + w[1]);
                else
                    go.SendMessage(w[2], w.Length > 3 ? Arg(go, w[2], string.Join(" ", w, 3, w.Length - 3)) : null);
                break;
            case "wait" when w.Length > 1:
                Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                Console.Write(Engine.Dump());
                break;
            default:
                Console.WriteLine("commands: server C S fields... | send OBJECT METHOD [ARG] | wait SECONDS | show");
                break;
        }
        System.Threading.Thread.Sleep(30); // lets the stand-ins print what the client just sent
    }

    // The argument in the type of the receiving method's parameter, as Unity's inspector would have it.
    static object Arg(GameObject go, string method, string s)
    {
        foreach (var c in go.GetComponentsInChildren<MonoBehaviour>(true))
            foreach (var m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (c.gameObject == go && m.Name == method && m.GetParameters().Length == 1)
                {
                    if (m.GetParameters()[0].ParameterType == typeof(Vector2))  // a drag's delta: X,Y
                        return new Vector2(float.Parse(s.Split(',')[0], CultureInfo.InvariantCulture), float.Parse(s.Split(',')[1], CultureInfo.InvariantCulture));
                    return Convert.ChangeType(s, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture);
                }
        return s;
    }
}
