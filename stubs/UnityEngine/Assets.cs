// Stand-in for the engine's assets: AssetBundle (a folder named <name>.assetbundle, or a file: it zipped), Resources (the
// folder Assets/Resources), ScriptableObject (filled from <name>.json), TextAsset, Texture/Texture2D
// and AudioClip. Art that no file holds loads as a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal byte[] data = new byte[0];
        public byte[] bytes { get { return data; } }
    }

    public class AudioClip : Object
    {
    }

    public class Texture : Object
    {
        internal int widthValue = 8, heightValue = 8;
        public int width { get { return widthValue; } }
        public int height { get { return heightValue; } }
    }

    public class Texture2D : Texture
    {
        /// <summary>The PNG file the texture was read from, if any.</summary>
        internal byte[] png;

        /// <summary>A texture read from a PNG or JPEG file (its size from the header), else a blank one.</summary>
        internal static Texture2D FromBytes(string name, byte[] data)
        {
            Texture2D t = new Texture2D { name = name };
            if (data == null) return t;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                t.widthValue = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                t.heightValue = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
                t.png = data;
            }
            else if (data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 8 < data.Length;)
                {
                    if (data[i] != 0xFF) break;
                    byte marker = data[i + 1];
                    int length = data[i + 2] << 8 | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3)
                    {
                        t.heightValue = data[i + 5] << 8 | data[i + 6];
                        t.widthValue = data[i + 7] << 8 | data[i + 8];
                        break;
                    }
                    i += 2 + length;
                }
            }
            return t;
        }

        /// <summary>The PNG the texture came from, or a PNG of its size with clear pixels.</summary>
        public byte[] EncodeToPNG()
        {
            if (png != null) return (byte[])png.Clone();
            MemoryStream file = new MemoryStream();
            file.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8; header[9] = 6;
            Chunk(file, "IHDR", header);
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            Chunk(file, "IDAT", pixels.ToArray());
            Chunk(file, "IEND", new byte[0]);
            return file.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] b = new byte[12 + data.Length];
            BigEndian(b, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            Array.Copy(data, 0, b, 8, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(b, 8 + data.Length, ~crc);
            s.Write(b, 0, b.Length);
        }
    }

    /// <summary>A bundle is a folder; a missing folder is an empty bundle; a file is that folder zipped (a downloaded
    /// bundle, read from a copy unzipped in the temporary folder). Each asset loads once and is kept.</summary>
    public class AssetBundle : Object
    {
        readonly string folder;
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal AssetBundle(string folder)
        {
            name = Path.GetFileName(folder);
            if (File.Exists(folder))
            {
                string unzipped = Directory.CreateTempSubdirectory("bundle").FullName;
                ZipFile.ExtractToDirectory(folder, unzipped);
                folder = unzipped;
            }
            this.folder = folder;
        }

        /// <summary>With no type: the asset of that name whose file is here, else a blank texture
        /// (the project's untyped bundle loads are of textures).</summary>
        public Object Load(string name) { return Load(name, null); }
        public Object Load(string name, Type type)
        {
            string key = name + "|" + type;
            if (!loaded.TryGetValue(key, out Object o) || (!ReferenceEquals(o, null) && o == null))
            {
                o = AssetLoader.Load(folder, name, type ?? AssetLoader.TypeOfFile(folder, name) ?? typeof(Texture2D));
                loaded[key] = o;
            }
            return o;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (Object o in loaded.Values) if (o != null) DestroyImmediate(o);
            loaded.Clear();
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static string Folder { get { return Path.Combine(Application.dataPath, "Resources"); } }

        /// <summary>With no type: the asset of that name whose file is here, else a placeholder prefab
        /// (the project's untyped Resources loads are of prefabs).</summary>
        public static Object Load(string path) { return Load(path, null); }
        public static Object Load(string path, Type type)
        {
            string folder = Folder;
            string key = folder + "|" + path + "|" + type;
            if (!loaded.TryGetValue(key, out Object o) || o == null)
            {
                o = AssetLoader.Load(folder, path, type ?? AssetLoader.TypeOfFile(folder, path) ?? typeof(GameObject));
                loaded[key] = o;
            }
            return o;
        }

        /// <summary>Loads the file at that path ("Assets/..." is taken under the project folder that holds dataPath).</summary>
        public static Object LoadAssetAtPath(string assetPath, Type type)
        {
            if (string.IsNullOrEmpty(assetPath)) return null;
            string path = assetPath;
            if (!Path.IsPathRooted(path) && (path.StartsWith("Assets/") || path.StartsWith("Assets\\")))
                path = Path.Combine(Path.GetDirectoryName(Application.dataPath), path);
            return AssetLoader.Load(Path.GetDirectoryName(path), Path.GetFileName(path), type);
        }

        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    /// <summary>The rule shared by bundles and Resources: an asset named <c>name</c> in <c>folder</c>.</summary>
    static class AssetLoader
    {
        static readonly string[] textureFiles = { ".png", ".jpg" };
        static readonly string[] soundFiles = { ".wav", ".ogg", ".mp3" };
        static readonly string[] textFiles = { "", ".bytes", ".txt", ".json", ".xml" };

        static string FindFile(string folder, string name, string[] extensions)
        {
            foreach (string e in extensions)
            {
                string p = Path.Combine(folder, name + e);
                if (File.Exists(p)) return p;
            }
            return null;
        }

        /// <summary>The kind of asset the file of that name holds, or null if no file holds it.</summary>
        internal static Type TypeOfFile(string folder, string name)
        {
            if (FindFile(folder, name, textureFiles) != null) return typeof(Texture2D);
            if (FindFile(folder, name, soundFiles) != null) return typeof(AudioClip);
            if (FindFile(folder, name, textFiles) != null) return typeof(TextAsset);
            return null;
        }

        internal static Object Load(string folder, string name, Type type)
        {
            string shortName = Path.GetFileNameWithoutExtension(name);
            if (type == null || type == typeof(Object)) type = TypeOfFile(folder, name) ?? typeof(GameObject);
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return LoadData(Path.Combine(folder, name + ".json"), shortName, type);
            if (type == typeof(TextAsset))
            {
                string file = FindFile(folder, name, textFiles);
                return file == null ? null : new TextAsset { name = shortName, data = File.ReadAllBytes(file) };
            }
            if (typeof(Texture).IsAssignableFrom(type))
            {
                string file = FindFile(folder, name, textureFiles);
                return Texture2D.FromBytes(shortName, file == null ? null : File.ReadAllBytes(file));
            }
            if (type == typeof(AudioClip)) return new AudioClip { name = shortName };
            if (type == typeof(GameObject)) return Prefab(folder, shortName);
            if (typeof(Component).IsAssignableFrom(type)) return Prefab(folder, shortName).GetComponent(type);
            if (!type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                Object o = (Object)Activator.CreateInstance(type);
                o.name = shortName;
                return o;
            }
            return null;
        }

        /// <summary>A prefab asset: a placeholder outside the scene. Where the file <c>name.prefab.json</c> is
        /// there, it gives what the code reads from the prefab's art: by child path ("" the root), the
        /// components by class name and their fields' values, e.g. {"Label": {"UILabel": {"text": "a,b"}}}.</summary>
        static GameObject Prefab(string folder, string name)
        {
            GameObject go = GameObject.Placeholder(name);
            go.asset = true;
            string file = Path.Combine(folder, name + ".prefab.json");
            if (!File.Exists(file)) return go;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                foreach (JsonProperty child in doc.RootElement.EnumerateObject())
                {
                    GameObject target = go.transform.Find(child.Name).gameObject;
                    foreach (JsonProperty component in child.Value.EnumerateObject())
                    {
                        Type type = GameObject.FindType(component.Name);
                        Component c = target.GetComponent(type) ?? target.AddComponent(type);
                        foreach (JsonProperty value in component.Value.EnumerateObject())
                        {
                            FieldInfo f = type.GetField(value.Name);
                            PropertyInfo p = type.GetProperty(value.Name);
                            if (f != null) f.SetValue(c, value.Value.Deserialize(f.FieldType));
                            else p.SetValue(c, value.Value.Deserialize(p.PropertyType));
                        }
                    }
                }
            return go;
        }

        /// <summary>A ScriptableObject of that type whose public fields are read from the JSON file; null if there is no file.</summary>
        static Object LoadData(string file, string name, Type type)
        {
            if (!File.Exists(file))
            {
                Debug.LogWarning("No data for " + name + " (" + file + ")");
                return null;
            }
            Object data = (Object)Activator.CreateInstance(type, true);
            data.name = name;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (doc.RootElement.TryGetProperty(f.Name, out JsonElement value))
                        f.SetValue(data, value.Deserialize(f.FieldType));
            return data;
        }
    }
}
