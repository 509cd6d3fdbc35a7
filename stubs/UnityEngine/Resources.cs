// Stand-in for Unity's Resources: objects the host registers, else JSON data files beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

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

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            List<T> all = new List<T>();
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
