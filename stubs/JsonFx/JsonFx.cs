// Stands in for JsonFx.Json (JsonFx 1.x: JsonReader.Deserialize<T>, JsonWriter.Serialize), which the
// game uses for every packet. A plain stand-in written for this project from the game's calls; it hands
// the work on to Newtonsoft.Json with the conventions the game relies on:
// - public instance fields and public read/write properties are written and read; nothing private;
// - enums are written by name and read by name or number;
// - dictionary keys are strings ("0": {...} for Dictionary<int,T>);
// - null members are written as null; unknown reply fields are ignored; missing ones keep their value,
//   and a null in the reply for a non-nullable value-type member leaves it as it is;
// - collections are replaced, not appended to (a field's initial `new List<T>()` is not reused);
// - a member typed `object` gets Dictionary<string,object> for an object, object[] for an array,
//   string, bool, int (or long) or double for a plain value.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
    public class JsonReader
    {
        public static T Deserialize<T>(string value)
        {
            if (string.IsNullOrEmpty(value)) return default(T);
            return JsonConvert.DeserializeObject<T>(value, JsonFxConventions.Settings);
        }
    }

    public class JsonWriter
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, JsonFxConventions.Settings);
        }
    }

    internal static class JsonFxConventions
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new PublicMembersResolver(),
            Converters = { new StringEnumConverter { AllowIntegerValues = true }, new LooseObjectConverter() },
            MissingMemberHandling = MissingMemberHandling.Ignore,
            NullValueHandling = NullValueHandling.Include,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            DateParseHandling = DateParseHandling.None,
            FloatParseHandling = FloatParseHandling.Double,
            Formatting = Formatting.None,
        };

        // Public instance fields and public get/set properties, nothing else.
        private sealed class PublicMembersResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                var names = new HashSet<string>(); // a member hidden by a derived one of the same name is left out
                foreach (var f in objectType.GetFields(BindingFlags.Public | BindingFlags.Instance))
                    if (names.Add(f.Name)) members.Add(f);
                foreach (var p in objectType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    if (p.GetIndexParameters().Length == 0 && p.GetGetMethod() != null && p.GetSetMethod() != null && names.Add(p.Name))
                        members.Add(p);
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty prop = base.CreateProperty(member, memberSerialization);
                Type t = prop.PropertyType;
                if (t.IsValueType && Nullable.GetUnderlyingType(t) == null)
                    prop.NullValueHandling = NullValueHandling.Ignore; // a null in a reply leaves the value as is
                return prop;
            }
        }

        // Reading into `object`: plain .NET shapes instead of JTokens.
        private sealed class LooseObjectConverter : JsonConverter
        {
            public override bool CanWrite { get { return false; } }
            public override bool CanConvert(Type objectType) { return objectType == typeof(object); }

            public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                return Plain(JToken.Load(reader));
            }

            public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }

            private static object Plain(JToken token)
            {
                switch (token.Type)
                {
                    case JTokenType.Object:
                        var dict = new Dictionary<string, object>();
                        foreach (var p in ((JObject)token).Properties()) dict[p.Name] = Plain(p.Value);
                        return dict;
                    case JTokenType.Array:
                        return token.Select(Plain).ToArray();
                    case JTokenType.Integer:
                        var big = ((JValue)token).Value;
                        if (big is long l) return (l >= int.MinValue && l <= int.MaxValue) ? (object)(int)l : l;
                        return big;
                    case JTokenType.Null:
                    case JTokenType.Undefined:
                        return null;
                    default:
                        return ((JValue)token).Value;
                }
            }
        }
    }
}
