/*
 * Awake adds two AudioSources to the object and publishes the component through Self. One source
 * loops the background track; the other plays effects and voice. Named sounds get a fresh clip
 * from GetClip on every call, while received voice bytes are converted into a clip of their own.
 * Background volume changes either through the fade coroutine or through the recording mute and
 * restore pair.
 */
using System.Collections;
using UnityEngine;

//声音: 声音文件是空白的占位(按名字在代码里生成的 AudioClip)
public class SoundHelper : MonoBehaviour
{
    private static SoundHelper self = null;
    public static SoundHelper Self { get { return self; } }

    private AudioSource backSound;  //背景音乐
    private AudioSource effSound;   //音效和语音

    void Awake()
    {
        self = this;
        backSound = gameObject.AddComponent<AudioSource>();
        backSound.clip = GetClip("back");
        backSound.loop = true;
        effSound = gameObject.AddComponent<AudioSource>();
    }

    private AudioClip GetClip(string name)
    {
        // Each call creates a new mono clip of 4410 samples at 44100 Hz, which is 0.1 seconds
        // long.
        return AudioClip.Create(name, 4410, 1, 44100, false);
    }

    public void PlaySound(string name)
    {
        effSound.loop = false;
        effSound.clip = GetClip(name);
        effSound.Play();
    }

    //收到的语音: 16 位单声道 8000Hz
    public void PlaySound(byte[] data, bool loop)
    {
        float[] samples = new float[data.Length / 2];
        // Each sample is two bytes, low byte first; the bytes 00 80 give -32768, which maps to
        // -1.0. An odd trailing byte is dropped by the halving.
        for (int i = 0; i < samples.Length; i++) samples[i] = (short)(data[i * 2] | data[i * 2 + 1] << 8) / 32768f;
        AudioClip clip = AudioClip.Create("voice", samples.Length, 1, 8000, false);
        clip.SetData(samples, 0);
        effSound.loop = loop;
        effSound.clip = clip;
        effSound.Play();
    }

    //操作的声音: 出牌报牌名, 其它报操作
    public void PlayOper(byte player, PaiOper oper, byte pai)
    {
        // A discard plays "pai" plus the tile value, so tile 12 plays pai12; any other operation
        // plays its enum name.
        PlaySound(oper == PaiOper.OPER_CHUPAI ? "pai" + pai : oper.ToString());
    }

    public void PlayStop()
    {
        effSound.Stop();
        backSound.Stop();
    }

    public void PlayBackSound()
    {
        backSound.Play();
    }

    //背景音乐在 time 秒内变到 volume
    public void SetBackSound(float volume, float time)
    {
        StartCoroutine(fade(volume, time));
    }

    private IEnumerator fade(float volume, float time)
    {
        float from = backSound.volume;
        // Volume is stepped once per frame: going from 1 to 0 over 2 seconds gives 0.75 at t =
        // 0.5. If time is 0 or less, the loop is skipped and the final line sets volume directly.
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            backSound.volume = Mathf.Lerp(from, volume, t / time);
            yield return 1;
        }
        backSound.volume = volume;
    }

    //录音前: 全部静音
    public void SoundOtherBegin()
    {
        backSound.volume = 0;
        effSound.volume = 0;
    }

    //录音后: 恢复, 背景音乐 volume
    public void SoundOtherEnd(float volume)
    {
        // The effect volume is always restored to 1, whatever it was before SoundOtherBegin.
        backSound.volume = volume;
        effSound.volume = 1;
    }
}
