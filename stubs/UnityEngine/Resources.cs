// Stand-in for Unity's Resources: objects the host registers, else JSON data files beside the program (prefab files for objects and components).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();

        public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static void Register(string _path, Object _asset)
        {
            s_Registered[_path] = _asset;
            if (_asset is GameObject go)
            {
                go.m_IsAsset = true;
            }
        }

        public static T Load<T>(string _path) where T : class
        {
            return (T)Load(_path, typeof(T));
        }

        public static object Load(string _path, Type _type)
        {
            Object registered;
            if (s_Registered.TryGetValue(_path, out registered) && _type.IsInstanceOfType(registered))
            {
                return registered;
            }
            if (registered is GameObject prefab && typeof(Component).IsAssignableFrom(_type))
            {
                return prefab.GetComponent(_type);
            }
            string file = Path.Combine(Folder, _path + ".json");
            if (File.Exists(file) && (_type == typeof(GameObject) || typeof(Component).IsAssignableFrom(_type)))
            {
                GameObject loaded = Prefab(JObject.Parse(File.ReadAllText(file)), PrefabRoot());
                Register(_path, loaded);
                return _type == typeof(GameObject) ? loaded : loaded.GetComponent(_type);
            }
            if (File.Exists(file))
            {
                object asset = typeof(ScriptableObject).IsAssignableFrom(_type) ? ScriptableObject.CreateInstance(_type) : Activator.CreateInstance(_type, true);
                JsonConvert.PopulateObject(File.ReadAllText(file), asset, new JsonSerializerSettings { Converters = { new AssetReference() } });
                if (asset is Object o)
                {
                    o.name = Path.GetFileName(_path);
                }
                return asset;
            }
            if (typeof(Texture).IsAssignableFrom(_type) || typeof(Sprite).IsAssignableFrom(_type) || typeof(Material).IsAssignableFrom(_type))
            {
                Object art = (Object)Activator.CreateInstance(_type, true);
                art.name = Path.GetFileName(_path);
                return art;
            }
            return null;
        }

        /// <summary>A data file names an asset field's prefab or asset by its Resources path, as a saved reference would point at it.</summary>
        class AssetReference : JsonConverter
        {
            public override bool CanConvert(Type _type)
            {
                return typeof(Object).IsAssignableFrom(_type);
            }

            public override bool CanWrite
            {
                get { return false; }
            }

            public override object ReadJson(JsonReader _reader, Type _type, object _existing, JsonSerializer _serializer)
            {
                if (_reader.TokenType == JsonToken.Null)
                {
                    return null;
                }
                if (_reader.TokenType != JsonToken.String)
                {
                    object inst = _existing ?? Cloner.New(_type);
                    _serializer.Populate(_reader, inst);
                    return inst;
                }
                return Load((string)_reader.Value, _type);
            }

            public override void WriteJson(JsonWriter _writer, object _value, JsonSerializer _serializer)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// A prefab file: the object's m_Name, its components by type name with their fields, and its m_Children.
        /// Loaded prefabs are kept under an inactive root, as assets outside the scene.
        /// </summary>
        static GameObject Prefab(JObject _data, Transform _parent)
        {
            GameObject go = new GameObject((string)_data["m_Name"]);
            go.transform.SetParent(_parent, false);
            foreach (JProperty p in _data.Properties().Where(p => p.Name != "m_Name" && p.Name != "m_Children"))
            {
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(p.Name)).First(t => t != null);
                JsonConvert.PopulateObject(p.Value.ToString(), go.AddComponent(type));
            }
            foreach (JObject child in _data["m_Children"] ?? new JArray())
            {
                Prefab(child, go.transform);
            }
            return go;
        }

        static GameObject s_PrefabRoot;

        static Transform PrefabRoot()
        {
            if (!GameObject.s_All.Contains(s_PrefabRoot))
            {
                s_PrefabRoot = new GameObject("Resources");
                s_PrefabRoot.SetActive(false);
            }
            return s_PrefabRoot.transform;
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            List<T> all = new List<T>();
            // Searches only the objects in GameObject.s_All and their components, so assets such
            // as textures or scriptable objects never show up; Unity's version also returns loaded
            // assets.
            foreach (GameObject go in GameObject.s_All)
            {
                if (go is T g)
                {
                    all.Add(g);
                }
                all.AddRange(go.GetComponents<T>());
            }
            return all.ToArray();
        }

    }
}
