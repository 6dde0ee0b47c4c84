// Stand-in for the Unity engine's Application, Time, Debug and Android bridge classes (not the real engine).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer = 2, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        // A desktop player, not Android.
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        // The folder named by the environment variable MJ_DATA_PATH, else <temp>/mahjong-data; created on demand.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("MJ_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "mahjong-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // The renderer is not rebuilt: writes a blank 1x1 PNG placeholder at persistentDataPath/fileName.
        public static void CaptureScreenshot(string fileName) =>
            File.WriteAllBytes(Path.Combine(persistentDataPath, fileName), Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    // No Java VM here: GetRawClass() is zero and calls do nothing.
    public class AndroidJavaObject : IDisposable
    {
        public IntPtr GetRawClass() => IntPtr.Zero;
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) => default;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
