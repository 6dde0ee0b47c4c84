/*
 * Runs OperWWW and GameWWW against a local WebServer created with port 0 and checks the requests
 * it served and the messages it stored. Each test pumps Engine.Run so that the coroutines advance.
 * The constructor points GameConfig at the server and at a fresh temporary image folder and sets
 * two Desk players. Dispose stops the server and deletes that folder.
 */
using System;
using System.IO;
using System.Linq;
using LitJson;
using Servers;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class WebTests : IDisposable
{
    readonly WebServer server = new WebServer(0, TextWriter.Null);

    public WebTests()
    {
        Engine.Reset();
        GameConfig.WebUrl = server.BaseUrl;
        // A unique folder per test means no texture cached by an earlier run skips the download;
        // the trailing slash is needed because file names are appended directly.
        GameConfig.ImgDataPath = Path.Combine(Path.GetTempPath(), "webtests-" + Guid.NewGuid().ToString("N")) + "/";
        // The first player's uid 10001 is the sender expected in the chat result for operation 5.
        Desk.Players = new[] { new Player { Uid = 10001, m_Uid = 10001, Nick = "Zhang" }, new Player() };
        // The tests reach this component through OperWWW.Self and use it to run coroutines.
        new GameObject("web").AddComponent<OperWWW>();
    }

    public void Dispose()
    {
        server.Dispose();
        if (Directory.Exists(GameConfig.ImgDataPath)) Directory.Delete(GameConfig.ImgDataPath, true);
    }

    [Fact]
    public void TextureIsDownloadedOnceThenTakenFromTheCache()
    {
        string local = GameConfig.ImgDataPath + OperWWW.Room_AdName[3];
        string url = string.Format(GameConfig.URL_GameAdPic, GameConfig.GameId, OperWWW.Room_AdName[3]);
        int ret = -1; Texture2D got = null; object arg = null;
        // There is no local file yet, so nothing is returned at once; after the download the
        // callback gets result 0, the 64-pixel texture and the argument 3.
        Assert.Null(GameWWW.GetTexture(local, url, 3, (r, t, a) => { ret = r; got = t; arg = a; }));
        Engine.Run(0.2f);
        Assert.Equal((0, 64, 3), (ret, got.width, (int)arg));

        // The second call returns the cached texture directly and never calls back (ret stays 0),
        // and the server saw only one ad request.
        Texture2D cached = GameWWW.GetTexture(local, url, 3, (r, t, a) => ret = 99);
        Engine.Run(0.2f);
        Assert.Equal((64, 0), (cached.width, ret));
        Assert.Single(server.Served, s => s.Contains("/file/ad/"));
    }

    [Theory]
    [InlineData(5, "10002", "Zhangυσξ1υσξ0υσξ1767225600υσξhiυσξ10001υσξ0υσξ0υσξ1υσξnull", "0")]
    [InlineData(2, "10003", "", "0")]
    [InlineData(2, "10002", "", "1")]   // already friends
    [InlineData(6, "10002", "", "0")]
    public void FriendOperationResultReachesTheChatEvent(int oper, string fuid, string msg, string result)
    {
        string json = null; int gotOper = 0; string gotFuid = null, gotSms = null;
        OperWWW.Self.event_mychatoper += (j, o, f, s) => { json = j; gotOper = o; gotFuid = f; gotSms = s; };
        OperWWW.Self.friendOper(oper, fuid, msg, false);
        Engine.Run(0.2f);
        // The event echoes the operation, uid and message it was called with, alongside the
        // server's JSON.
        Assert.Equal((oper, fuid, msg), (gotOper, gotFuid, gotSms));
        Assert.Equal(result, JsonMapper.ToObject<BaseJsonObj>(json).result);
        // For operation 5 the message is stored on the server, and the returned time matches the
        // stored one.
        if (oper == 5)
        {
            chatJsonObj chat = JsonMapper.ToObject<chatJsonObj>(json);
            Assert.Equal(("5", "10001"), (chat.arr0, chat.arr1));
            Assert.Equal(chat.arr8.stime, server.Store.messages.Last().time.ToString());
            Assert.Equal(("hi", 1), (server.Store.messages.Last().text, server.Store.messages.Last().type));
        }
        if (oper == 6)
            Assert.Equal(("Li", "1"), (JsonMapper.ToObject<jdUidinfor>(json).arr8[0].nick, JsonMapper.ToObject<jdUidinfor>(json).arr8[0].headindx));
    }

    [Fact]
    public void FailedRequestIsRetriedThenReachesTheCallbackWithItsError()
    {
        int result = -1; WWW got = null; object arg = null;
        object info = new ChatSoundInfo();
        // The assertion below expects three requests for the 404 path, matching the 3 passed here,
        // and the callback gets result 1, the WWW with its error and the same info object.
        OperWWW.Self.StartCoroutine(GameWWW.LyxWWW(server.BaseUrl + "file/voice/none.dat", null, 3, 10, 0, (r, b, e, d, www, a) => { result = r; got = www; arg = a; }, info));
        Engine.Run(0.3f);
        Assert.Equal((1, "404 Not Found"), (result, got.error));
        Assert.Same(info, arg);
        Assert.Equal(3, server.Served.Count(s => s.Contains("none.dat")));
    }

    [Fact]
    public void RecordedClipIsPackedAndUnpacked()
    {
        RecordSound record = new RecordSound(new GameObject("mic").AddComponent<AudioSource>());
        int state = 0;
        record.BeginMicrophone(s => state = s);
        // Records for one second of engine time.
        Engine.Run(1f);
        byte[] packed = record.EndMicrophone();
        byte[] pcm = Zip.UnZipDate(packed);
        Assert.Equal(10, state);
        // Two bytes per sample over one second at Frequency, less up to four bytes; the clip is
        // silent, so every byte is zero and packs to under a tenth of its size.
        Assert.InRange(pcm.Length, 2 * RecordSound.Frequency - 4, 2 * RecordSound.Frequency);
        Assert.All(pcm, b => Assert.Equal(0, b));
        Assert.True(packed.Length < pcm.Length / 10);
    }
}
