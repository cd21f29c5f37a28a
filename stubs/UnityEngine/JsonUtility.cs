// Stand-in for Unity's JsonUtility (not the engine; System.Text.Json over the fields Unity's serializer keeps).
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        // Fields only (public or [SerializeField], not [NonSerialized]); no properties; objects without a
        // parameterless constructor are made uninitialised.
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { Fields } }
        };

        static void Fields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
            {
                return;
            }
            Type type = info.Type;
            info.Properties.Clear();
            // Fields of any nested class type are written, with or without [Serializable]; Unity's
            // serializer skips fields of custom classes that lack it.
            foreach (FieldInfo f in Serial.Fields(type))
            {
                if (typeof(Object).IsAssignableFrom(f.FieldType) || typeof(Delegate).IsAssignableFrom(f.FieldType))
                {
                    continue;
                }
                JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                p.Get = f.GetValue;
                p.Set = f.SetValue;
                info.Properties.Add(p);
            }
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public, Type.EmptyTypes) == null && !type.IsAbstract)
            {
                info.CreateObject = () => RuntimeHelpers.GetUninitializedObject(type);
            }
        }

        public static string ToJson(object obj)
        {
            return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        // Only the fields named in the JSON are written onto the object.
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            Type type = objectToOverwrite.GetType();
            object read = JsonSerializer.Deserialize(json, type, options);
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                foreach (FieldInfo f in Serial.Fields(type))
                {
                    if (doc.RootElement.TryGetProperty(f.Name, out _))
                    {
                        f.SetValue(objectToOverwrite, f.GetValue(read));
                    }
                }
            }
        }
    }
}
