// Stand-in for Unity's Resources, TextAsset and Texture: Load reads the output's Resources/ folder.
using System;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class Texture : Object
    {
    }

    public static class Resources
    {
        // path has no extension: .json/.txt give a TextAsset, .png/.jpg a Texture; null when missing
        // or when T does not fit.
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string ext in new[] { ".json", ".txt" })
                {
                    if (File.Exists(file + ext))
                    {
                        return (T)(Object)new TextAsset(File.ReadAllText(file + ext)) { name = name };
                    }
                }
            }
            if (typeof(T).IsAssignableFrom(typeof(Texture)))
            {
                foreach (string ext in new[] { ".png", ".jpg" })
                {
                    if (File.Exists(file + ext))
                    {
                        return (T)(Object)new Texture { name = name };
                    }
                }
            }
            return null;
        }
    }
}
