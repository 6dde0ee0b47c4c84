// Stand-in for Unity's Resources and TextAsset: text assets of the Resources folder that the build copies next to the program.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; private set; }

        internal TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        // path: under the Resources folder, without the extension; null when there is no such asset, as in Unity.
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Assets/Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // Only TextAsset loads; any other type gives null, unlike Unity.
            return file != null && typeof(T) == typeof(TextAsset) ? (T)(Object)new TextAsset(File.ReadAllText(file)) : null;
        }
    }
}
