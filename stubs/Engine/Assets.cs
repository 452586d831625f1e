// Stand-in for the Unity engine: Resources, JsonUtility, PlayerPrefs and the blank art assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>A blank sprite placeholder.</summary>
    public class Sprite : Object
    {
        public Rect rect { get; internal set; } = new Rect(0, 0, 100, 100);
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / 100f, rect.height / 100f, 0f));
        /// <summary>
        /// Only the rect and the texture's name are kept here: the pixels and the pivot are
        /// ignored, and the bounds stay centred on zero whatever the pivot. Unity builds the sprite
        /// from that region of the texture around the given pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect, name = texture?.name };
    }

    /// <summary>A blank sound placeholder.</summary>
    public class AudioClip : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are ignored in this stub, so the texture has no size or pixels, unlike
        /// Unity, which allocates a texture of that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    /// <summary>A blank material placeholder with a colour.</summary>
    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Material() { }
        public Material(Material source) { color = source.color; name = source.name; }
    }

    /// <summary>Loads prefabs the start registered and ScriptableObjects from JSON files under Resources/.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Folder of the data assets: Resources/ beside the program.</summary>
        public static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            if (EngineHost.prefabs.TryGetValue(path, out Object prefab)) return prefab;
            if (loaded.TryGetValue(path, out Object asset) && asset) return asset;
            string file = Path.Combine(Folder, path + ".json");
            if (File.Exists(file))
            {
                using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
                Type t = FindType(doc.RootElement.GetProperty("$type").GetString());
                asset = (Object)World.Create(t);
                asset.name = Path.GetFileName(path);
                loaded[path] = asset;
                JsonUtility.Read(doc.RootElement, asset);
                return asset;
            }
            // In this stub, a missing path asked for as a Sprite, AudioClip, Material or Texture2D
            // gives a blank asset named after the path, where Unity's Resources.Load returns null.
            if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Material) || type == typeof(Texture2D))
            {
                asset = type == typeof(Texture2D) ? new Texture2D(1, 1) : (Object)Activator.CreateInstance(type);
                asset.name = Path.GetFileName(path);
                loaded[path] = asset;
                return asset;
            }
            return null;
        }

        static Type FindType(string name) => AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
            ?? throw new InvalidOperationException("Unknown asset class " + name);

        /// <summary>
        /// Nothing is unloaded here and the returned operation is already done, whereas Unity
        /// unloads unreferenced assets in the background.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };

        internal static void Clear() => loaded.Clear();
    }

    /// <summary>JSON of the public and [SerializeField] fields, enums as numbers, as Unity writes it.</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            var stream = new MemoryStream();
            using (var w = new Utf8JsonWriter(stream))
            {
                WriteObject(w, obj);
            }
            return System.Text.Encoding.UTF8.GetString(stream.ToArray());
        }

        public static T FromJson<T>(string json)
        {
            Type type = typeof(T);
            // A UnityEngine.Object type is simply created with Activator here, unlike Unity, whose
            // FromJson throws for MonoBehaviour and ScriptableObject types.
            object obj = typeof(Object).IsAssignableFrom(type) || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            FromJsonOverwrite(json, obj);
            return (T)obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json)) return;
            using JsonDocument doc = JsonDocument.Parse(json);
            Read(doc.RootElement, objectToOverwrite);
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t.Assembly != typeof(Object).Assembly; t = t.BaseType) chain.Insert(0, t);
            if (type.Assembly == typeof(Object).Assembly && type.IsValueType) chain.Add(type);
            return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)).Where(World.Serialized);
        }

        static void WriteObject(Utf8JsonWriter w, object obj)
        {
            w.WriteStartObject();
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                w.WritePropertyName(f.Name);
                WriteValue(w, f.GetValue(obj), f.FieldType);
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type type)
        {
            switch (v)
            {
                case null when type == typeof(string): w.WriteStringValue(""); break;
                case null when typeof(IList).IsAssignableFrom(type): w.WriteStartArray(); w.WriteEndArray(); break;
                case null: w.WriteNullValue(); break;
                case string s: w.WriteStringValue(s); break;
                case bool b: w.WriteBooleanValue(b); break;
                case Enum e: w.WriteNumberValue(Convert.ToInt64(e)); break;
                case float f: w.WriteNumberValue(f); break;
                case double d: w.WriteNumberValue(d); break;
                case Object o: w.WriteStartObject(); w.WriteNumber("instanceID", o.GetInstanceID()); w.WriteEndObject(); break;
                case IList list:
                    w.WriteStartArray();
                    Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments().FirstOrDefault() ?? typeof(object);
                    foreach (object x in list) WriteValue(w, x, et);
                    w.WriteEndArray();
                    break;
                default:
                    if (v.GetType().IsPrimitive) w.WriteNumberValue(Convert.ToDecimal(v));
                    else WriteObject(w, v);
                    break;
            }
        }

        /// <summary>Sets the fields named in a JSON object; an engine-object field holds a Resources path.</summary>
        internal static void Read(JsonElement e, object obj)
        {
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                if (e.TryGetProperty(f.Name, out JsonElement v)) f.SetValue(obj, ReadValue(v, f.FieldType, f.GetValue(obj)));
            }
        }

        static object ReadValue(JsonElement v, Type type, object current)
        {
            if (type == typeof(string)) return v.ValueKind == JsonValueKind.Null ? null : v.ToString();
            if (type == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetInt32() != 0);
            if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt64());
            if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(v.GetDouble(), type);
            if (typeof(Object).IsAssignableFrom(type))
            {
                return v.ValueKind == JsonValueKind.String ? Resources.Load(v.GetString(), type) : null;
            }
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = v.EnumerateArray().Select(x => ReadValue(x, et, null)).ToList();
                if (type.IsArray)
                {
                    Array a = Array.CreateInstance(et, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (object x in items) list.Add(x);
                return list;
            }
            object target = current ?? (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type));
            Read(v, target);
            return target;
        }
    }

    /// <summary>Saved settings, kept in a file under Application.persistentDataPath between runs.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, JsonElement> Values => values ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            // Every set rewrites the whole file at once in this stub, while Unity keeps changes in
            // memory and writes them on Save or when the application quits.
            Save();
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));

        /// <summary>Forgets what is in memory, so the next read comes from the (possibly moved) file.</summary>
        internal static void Reload()
        {
            values = null;
            Resources.Clear();
        }
    }
}
