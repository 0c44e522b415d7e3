// Stand-in for Unity's Resources, TextAsset, Sprite, AsyncOperation and ResourceRequest (engine not available
// here): assets are files under EngineHost.ResourcesRoot; text files become TextAssets, .prefab files blank
// prefab roots, images Sprites, sounds AudioClips; each file loads once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] data) { this.data = data; }
        public string text => Decode(data);
        internal static string Decode(byte[] b) => new StreamReader(new MemoryStream(b), Encoding.UTF8, true).ReadToEnd();
    }

    public class Sprite : Object { }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        internal int doneFrame = int.MaxValue;
        public bool isDone => done || EngineHost.frame >= doneFrame;
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object loaded;
        public Object asset => loaded;
    }

    // An asset bundle here is a folder holding asset files named as in Resources.
    public class AssetBundle : Object
    {
        string dir;

        public static AssetBundle LoadFromFile(string path)
        {
            if (Directory.Exists(path)) return new AssetBundle { dir = path, name = Path.GetFileName(path) };
            Debug.LogError("Unable to open archive file: " + path);
            return null;
        }

        public Object LoadAsset(string name) => Resources.LoadFrom(dir, Path.ChangeExtension(name, null), typeof(Object));
        /// <summary>
        /// Does nothing here, while Unity releases the bundle and, given true, also destroys the
        /// objects loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] textExt = { ".txt", ".csv", ".bytes", ".json", ".xml" };

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type systemTypeInstance) => LoadFrom(EngineHost.ResourcesRoot, path, systemTypeInstance);

        internal static Object LoadFrom(string root, string path, Type type)
        {
            type ??= typeof(Object);
            var full = Path.Combine(root, path.Replace('\\', '/'));
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            var name = Path.GetFileName(full);
            foreach (var file in Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == name).OrderBy(f => f, StringComparer.Ordinal))
            {
                if (!cache.TryGetValue(file, out var asset) || asset.destroyed)
                {
                    asset = Create(file, name);
                    if (asset is null) continue;
                    cache[file] = asset;
                }
                if (type.IsInstanceOfType(asset)) return asset;
                if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            }
            return null;
        }

        static Object Create(string file, string name)
        {
            var ext = Path.GetExtension(file).ToLowerInvariant();
            Object asset;
            if (textExt.Contains(ext)) asset = new TextAsset(File.ReadAllBytes(file));
            else if (ext == ".prefab") return EngineHost.CreatePrefab(name);
            else if (ext == ".png" || ext == ".jpg") asset = new Sprite();
            else if (ext == ".wav" || ext == ".mp3" || ext == ".ogg") asset = new AudioClip();
            else return null;
            asset.name = name;
            return asset;
        }

        // Finishes on the next frame, as Unity's loads do.
        public static ResourceRequest LoadAsync(string path, Type type)
            => new ResourceRequest { loaded = Load(path, type), doneFrame = EngineHost.frame + 1 };

        /// <summary>
        /// Frees nothing here, since the cache keeps every loaded asset; only the finish on the
        /// next frame matches Unity.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { doneFrame = EngineHost.frame + 1 };
    }
}
