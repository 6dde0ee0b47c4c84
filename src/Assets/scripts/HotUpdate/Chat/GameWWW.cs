using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LitJson;

public delegate void LoadTextureCallback(int ret, Texture2D tex, object arg);
public delegate void WWWCallback(int result, float btime, float etime, float delaytime, WWW www, object callbackArg);
public delegate void UpLoadFileCallback(int ret, string fileName);
/// <summary>
/// 游戏的 http 访问, ret/result 0 表示成功; 协程挂在 OperWWW.Self 上
/// </summary>
public static class GameWWW
{
    /// <summary>
    /// 玩家自定义头像, 回调的 arg 为 uid
    /// </summary>
    public static void GetHeadImg(string newhead, int uid, LoadTextureCallback callback)
    {
        Texture2D tex = GetTexture(GameConfig.ImgDataPath + newhead + ".png", GameConfig.URL_HeadImg + newhead + ".png", uid, callback);
        // On a cache hit the callback runs at once, inside this call. Otherwise it runs later from
        // the coroutine, so callers must handle both.
        if (tex != null)
            callback(0, tex, uid);
    }

    /// <summary>
    /// 本地有缓存直接返回图片, 否则返回 null, 下载存到 localPath 后回调
    /// </summary>
    public static Texture2D GetTexture(string localPath, string url, int arg, LoadTextureCallback callback)
    {
        if (File.Exists(localPath))
        {
            // The 2x2 size is only a start; LoadImage resizes the texture to the image.
            Texture2D tex = new Texture2D(2, 2);
            tex.LoadImage(File.ReadAllBytes(localPath));
            return tex;
        }
        // A single try of up to 10 s with no delay. On failure the callback gets a null texture
        // and nothing is written.
        OperWWW.Self.StartCoroutine(LyxWWW(url, null, 1, 10, 0, (result, btime, etime, delaytime, www, callbackArg) =>
        {
            if (result != 0)
            {
                callback(result, null, arg);
                return;
            }
            // WriteAllBytes fails when the folder is missing, so the folder is created first.
            Directory.CreateDirectory(Path.GetDirectoryName(localPath));
            File.WriteAllBytes(localPath, www.bytes);
            callback(0, www.texture, arg);
        }, null));
        return null;
    }

    /// <summary>
    /// 请求 url (form 为 null 时 GET), 失败重试共 tryTimes 次, 每次超时 timeout 秒, delay 秒后开始; 结束回调 result 0 成功 1 失败
    /// </summary>
    public static IEnumerator LyxWWW(string url, WWWForm form, int tryTimes, int timeout, int delay, WWWCallback callback, object callbackArg)
    {
        if (delay > 0)
            yield return new WaitForSeconds(delay);
        float btime = Time.time;
        WWW www = null;
        int i = 0;
        // Runs at least once. With tryTimes 3 at most three requests are made, and tryTimes 0 or 1
        // makes one.
        do
        {
            // Each try builds a new WWW; a request that timed out is not reused.
            www = form == null ? new WWW(url) : new WWW(url, form);
            float start = Time.time;
            // Time.time is scaled game time, so the timeout stops counting while timeScale is 0.
            while (!www.isDone && Time.time - start < timeout)
                yield return null;
        } while ((!www.isDone || www.error != null) && ++i < tryTimes);
        // btime is taken before the first try, so etime minus btime spans every try. A last try
        // that timed out also gives 1.
        if (callback != null)
            callback(www.isDone && www.error == null ? 0 : 1, btime, Time.time, delay, www, callbackArg);
    }

    /// <summary>
    /// 上传文件, 成功回调文件的下载地址
    /// </summary>
    public static void UpLoadFile(string url, int uid, string pwdMd5, byte[] data, UpLoadFileCallback callback)
    {
        // A null pwdMd5 is sent as empty. It is escaped because it goes into the query string.
        url = url + "?uid=" + uid + "&pwd=" + Uri.EscapeDataString(pwdMd5 ?? string.Empty);
        OperWWW.Self.StartCoroutine(UpLoad(url, data, callback));
    }

    static IEnumerator UpLoad(string url, byte[] data, UpLoadFileCallback callback)
    {
        WWW www = new WWW(url, data);
        yield return www;
        Dictionary<string, string> ret = null;
        // A reply that is not JSON leaves ret null and ends as a failure.
        try
        {
            ret = JsonMapper.ToObject<Dictionary<string, string>>(www.text);
        }
        catch (Exception)
        {
        }
        // Success needs no transport error and result "0" in the reply. Anything else reports 1
        // with an empty name, not null.
        if (www.error == null && ret != null && ret["result"] == "0")
            callback(0, ret["file"]);
        else
            callback(1, string.Empty);
    }
}
