// Stand-in for Unity's Resources folder and its assets: prefabs as JSON, TextAsset from .txt, AudioClip from .wav, Sprite.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            var file = Path.Combine(Host.ResourcesFolder, path);
            if (loaded.TryGetValue(file, out var asset)) return asset;
            if (File.Exists(file + ".json")) asset = Prefab.Read(File.ReadAllText(file + ".json"));
            else if (File.Exists(file + ".txt")) asset = new TextAsset(File.ReadAllText(file + ".txt"));
            else if (File.Exists(file + ".wav")) asset = new AudioClip { length = AudioClip.WavLength(File.ReadAllBytes(file + ".wav")) };
            else return null;
            if (!(asset is GameObject)) asset.name = Path.GetFileName(path);
            return loaded[file] = asset;
        }

        /// <summary>
        /// The path's asset is loaded first, by the order JSON, text, WAV, and null comes back when
        /// it is not a T; Unity instead picks the asset of type T among several sharing the path.
        /// </summary>
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        /// <summary>
        /// Does nothing and returns nothing here, and the loaded cache keeps every asset; Unity
        /// frees unreferenced assets and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get; internal set; }

        /// <summary>Seconds of sound in a PCM WAV file: the data chunk's size over the fmt chunk's byte rate.</summary>
        internal static float WavLength(byte[] wav)
        {
            int byteRate = 0;
            for (int at = 12; at + 8 <= wav.Length; at += 8 + BitConverter.ToInt32(wav, at + 4))
            {
                var id = System.Text.Encoding.ASCII.GetString(wav, at, 4);
                if (id == "fmt ") byteRate = BitConverter.ToInt32(wav, at + 16);
                if (id == "data") return (float)BitConverter.ToInt32(wav, at + 4) / byteRate;
            }
            return 0;
        }
    }

    /// <summary>A prefab file: a GameObject tree with its components' field values, read outside the scene.</summary>
    static class Prefab
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Read(string json)
        {
            var pending = new List<(Component, JsonElement)>();
            var root = Build(JsonDocument.Parse(json).RootElement, null, pending);
            foreach (var (component, values) in pending)
                foreach (var value in values.EnumerateObject())
                {
                    var field = Fields(component.GetType()).First(f => f.Name == value.Name);
                    field.SetValue(component, Convert(value.Value, field.FieldType, root));
                }
            return root;
        }

        static GameObject Build(JsonElement e, Transform parent, List<(Component, JsonElement)> pending)
        {
            var components = e.TryGetProperty("components", out var c) ? c : default;
            bool rect = components.ValueKind == JsonValueKind.Object && components.TryGetProperty("RectTransform", out _);
            var go = new GameObject(e.GetProperty("name").GetString(), false, rect);
            if (e.TryGetProperty("active", out var active)) go.activeSelfValue = active.GetBoolean();
            if (e.TryGetProperty("tag", out var tag)) go.tag = tag.GetString();
            if (parent != null) go.transform.SetParent(parent, false);
            if (rect || components.ValueKind == JsonValueKind.Object)
                foreach (var p in components.EnumerateObject())
                    if (p.Name != "RectTransform") pending.Add((go.Attach((Component)Activator.CreateInstance(TypeNamed(p.Name))), p.Value));
            if (e.TryGetProperty("children", out var children))
                foreach (var child in children.EnumerateArray()) Build(child, go.transform, pending);
            return go;
        }

        static Type TypeNamed(string name)
        {
            if (!types.TryGetValue(name, out var type))
                types[name] = type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            return type;
        }

        /// <summary>The fields Unity serializes: public or [SerializeField], of a type it can store.</summary>
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Storable(f.FieldType)) yield return f;
        }

        static bool Storable(Type t)
        {
            if (t.IsArray) return Storable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Storable(t.GetGenericArguments()[0]);
            // Only value types, strings, Objects and UnityEvents, or arrays and lists of them,
            // count as storable; Unity also stores plain classes marked [Serializable] and takes
            // custom structs only when they carry that mark.
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEvent).IsAssignableFrom(t);
        }

        static object Convert(JsonElement v, Type type, GameObject root)
        {
            if (type.IsArray || type.IsGenericType)
            {
                var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = v.EnumerateArray().Select(x => Convert(x, element, root)).ToList();
                var list = type.IsArray ? (IList)Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++) if (type.IsArray) list[i] = items[i]; else list.Add(items[i]);
                return list;
            }
            if (typeof(UnityEvent).IsAssignableFrom(type))
            {
                var ev = (UnityEvent)Activator.CreateInstance(type);
                foreach (var call in v.EnumerateArray())
                    ev.calls.Add(new PersistentCall
                    {
                        target = At(root, call.GetProperty("target").GetString()).gameObject.GetComponent(TypeNamed(call.GetProperty("component").GetString())),
                        method = call.GetProperty("method").GetString(),
                        arg = call.TryGetProperty("arg", out var arg) ? arg.ToString() : null
                    });
                return ev;
            }
            // A Sprite field gets a new, empty Sprite carrying only the name from the JSON, while
            // Unity would reference a real sprite asset.
            if (type == typeof(Sprite)) return new Sprite { name = v.GetString() };
            if (type == typeof(GameObject)) return At(root, v.GetString()).gameObject;
            if (typeof(Component).IsAssignableFrom(type)) return At(root, v.GetString()).gameObject.GetComponent(type);
            return Parse(v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText(), type);
        }

        internal static object Parse(string text, Type type)
        {
            return type.IsEnum ? Enum.Parse(type, text) : System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        static Transform At(GameObject root, string path) { return path == "" ? root.transform : root.transform.Find(path); }
    }
}
