// Plain stand-in for the Unity engine's services that the game's scripts call: resources, saved
// settings, logging, opening an address, and the components that need no behaviour here.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Sprite : Object
    {
    }

    public class Canvas : Component
    {
    }

    public class LineRenderer : Component
    {
        public int positionCount;

        public void SetPosition(int index, Vector3 position)
        {
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A Sprite named after the path when a file for it lies under the output's Resources
        /// folder, else null.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(dir) || Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Length == 0)
            {
                return null;
            }
            return new Sprite { name = path };
        }
    }

    /// <summary>
    /// Settings kept in PlayerPrefs.txt in the working folder, one key=value a line, so they
    /// survive a restart as on a phone.
    /// </summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        static Dictionary<string, int> Read()
        {
            var values = new Dictionary<string, int>();
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] parts = line.Split('=');
                    values[parts[0]] = int.Parse(parts[1]);
                }
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Read().TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            var values = Read();
            values[key] = value;
            var lines = new List<string>();
            foreach (var pair in values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(file, lines);
        }

        public static void DeleteAll()
        {
            File.Delete(file);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("error: " + message);
        }
    }

    public static class Application
    {
        // No browser here: the address is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }
}
