// Stand-in for Unity's Resources: loads the game content from the Resources folder beside the
// build output. A .txt file is a TextAsset, a .png file a Sprite or Texture2D, and a .json file a
// ScriptableObject whose fields are given by name: enums by name, serializable classes as objects,
// and a field holding another asset or a sprite as that asset's Resources path. One path always
// gives one instance, and loading an asset calls its OnEnable, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// A path keeps the first object made for it, so asking for it again as another type gives null
    /// in this stub. Unity can give both the Texture2D and the Sprite of one image from the same
    /// path.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (loaded.TryGetValue(path, out Object cached)) return systemTypeInstance.IsInstanceOfType(cached) ? cached : null;
            string folder = Path.Combine(Root, Path.GetDirectoryName(path) ?? string.Empty);
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : LoadFile(path, file, systemTypeInstance);
        }

        /// <summary>The folder's assets of this type, in file-name order.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
                .Select(f => Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(f)).Replace('\\', '/')))
                .Where(asset => asset != null).ToArray();
        }

        static Object LoadFile(string path, string file, Type type)
        {
            string extension = Path.GetExtension(file);
            Object asset;
            if (extension == ".png")
            {
                Texture2D texture = Texture2D.FromPng(File.ReadAllBytes(file));
                // This stub's Sprite is a new, empty one that takes nothing from the image.
                // Unity's Sprite loaded from a .png is cut from that image's texture.
                asset = typeof(Texture).IsAssignableFrom(type) ? (Object)texture : new Sprite();
            }
            else if (extension == ".json" && typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
            {
                var scriptable = (ScriptableObject)Activator.CreateInstance(type);
                scriptable.name = Path.GetFileName(path);
                loaded[path] = scriptable;
                EngineHost.InitSerializedFields(scriptable);
                using (JsonDocument json = JsonDocument.Parse(File.ReadAllText(file))) Populate(scriptable, json.RootElement);
                EngineHost.Call(scriptable, "OnEnable");
                return scriptable;
            }
            else if (type.IsAssignableFrom(typeof(TextAsset))) asset = new TextAsset { text = File.ReadAllText(file) };
            else return null;
            asset.name = Path.GetFileName(path);
            loaded[path] = asset;
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        static void Populate(object target, JsonElement json)
        {
            foreach (JsonProperty property in json.EnumerateObject())
            {
                FieldInfo field = target.GetType().GetField(property.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field == null) throw new InvalidDataException(target.GetType().Name + " has no field " + property.Name);
                field.SetValue(target, Read(property.Value, field.FieldType));
            }
        }

        static object Read(JsonElement json, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type)) return json.ValueKind == JsonValueKind.Null ? null : Load(json.GetString(), type);
            if (type.IsEnum) return Enum.Parse(type, json.GetString());
            if (type == typeof(string)) return json.GetString();
            if (type == typeof(bool)) return json.GetBoolean();
            if (type.IsPrimitive) return Convert.ChangeType(json.GetDouble(), type);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in json.EnumerateArray()) list.Add(Read(item, type.GetGenericArguments()[0]));
                return list;
            }
            object value = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            Populate(value, json);
            return value;
        }
    }
}
