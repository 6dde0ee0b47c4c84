// Stand-in for the Unity engine's AudioSource, AudioClip, Microphone and Animation (not the real engine; no sound is played or recorded).
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        float[] data;
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency == 0 ? 0 : (float)samples / frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };

        public bool GetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            Array.Copy(this.data, start, data, 0, Math.Max(0, Math.Min(data.Length, this.data.Length - start)));
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            Array.Copy(data, 0, this.data, start, Math.Max(0, Math.Min(data.Length, this.data.Length - start)));
            return true;
        }
    }

    // Notes what would play (Debug.Log); isPlaying stays false.
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool isPlaying => false;
        public void Play() => Debug.Log("AudioSource.Play " + (clip == null ? "(no clip)" : clip.name + " " + clip.length + "s"));
        public void Stop() { }
    }

    // Records silence: Start gives a silent clip of the asked length.
    public static class Microphone
    {
        static bool recording;
        /// <summary>
        /// Always one fixed name, whereas Unity lists the system's recording devices.
        /// </summary>
        public static string[] devices => new[] { "Stand-in microphone" };

        /// <summary>
        /// deviceName and loop are ignored, and one shared flag stands for every device, whereas
        /// Unity tracks recording per device.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            recording = true;
            return AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
        }

        public static void End(string deviceName) => recording = false;
        public static bool IsRecording(string deviceName) => recording;
    }

    public class Animation : Behaviour { }
}
