/*
 * Wraps Unity's Microphone. BeginMicrophone starts a non-looping clip on the default device, and
 * EndMicrophone must follow it because it reads the clip and start time set there. Only the
 * elapsed part of the clip is kept. It is converted to 16-bit samples, low byte first, and packed
 * with Zip.ZipDate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void RecordCallback(int state);
/// <summary>
/// 麦克风录音, 结果为 16 位单声道 PCM (Frequency Hz), 再 Zip 压缩
/// </summary>
public class RecordSound
{
    public const int Frequency = 8000;
    public const int MaxSeconds = 6;
    AudioSource audio;
    AudioClip clip;
    float beginTime;

    public RecordSound(AudioSource audio)
    {
        this.audio = audio;
    }

    /// <summary>
    /// 开始录音, 回调 10 表示正在录音, 1 没有麦克风
    /// </summary>
    public void BeginMicrophone(RecordCallback callback)
    {
        // With no device, callback gets 1 and no clip is started.
        if (Microphone.devices.Length == 0)
        {
            callback(1);
            return;
        }
        clip = Microphone.Start(null, false, MaxSeconds, Frequency);
        beginTime = Time.time;
        callback(10);
    }

    /// <summary>
    /// 停止录音, 返回录下的时长的压缩数据
    /// </summary>
    public byte[] EndMicrophone()
    {
        Microphone.End(null);
        // Example: 2.5 s elapsed gives 20000 samples; after MaxSeconds the clip's 48000 samples
        // cap the count.
        int samples = Math.Min(clip.samples, (int)((Time.time - beginTime) * Frequency));
        float[] f = new float[samples * clip.channels];
        clip.GetData(f, 0);
        byte[] pcm = new byte[f.Length * 2];
        for (int i = 0; i < f.Length; i++)
        {
            // Clamping makes out-of-range floats saturate instead of wrapping; the low byte is
            // written first.
            short s = (short)(Math.Clamp(f[i], -1f, 1f) * short.MaxValue);
            pcm[i * 2] = (byte)s;
            pcm[i * 2 + 1] = (byte)(s >> 8);
        }
        return Zip.ZipDate(pcm);
    }
}
