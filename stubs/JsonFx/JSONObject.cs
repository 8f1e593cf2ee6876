// Stands in for JSONObject, the small JSON tree class the hub sign-in code (C2SHub2Manager) reads its
// plug-in replies with. A plain stand-in written for this project from the game's calls, built on
// Newtonsoft's JToken: ctor(json), GetField(name) (null when the field is absent, a null-valued
// JSONObject when the field is JSON null), this[i], list (an array's elements or an object's values),
// n (a number as float), str (a string's text, else null), b (a bool).
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
    private readonly JToken token;

    public List<JSONObject> list = new List<JSONObject>();
    public string str;
    public float n;
    public bool b;

    public JSONObject(string json) : this(Parse(json)) { }

    private JSONObject(JToken token)
    {
        this.token = token ?? JValue.CreateNull();
        switch (this.token.Type)
        {
            case JTokenType.Object:
                foreach (var p in ((JObject)this.token).Properties()) list.Add(new JSONObject(p.Value));
                break;
            case JTokenType.Array:
                foreach (var e in this.token) list.Add(new JSONObject(e));
                break;
            case JTokenType.String:
                str = (string)this.token;
                break;
            case JTokenType.Integer:
            case JTokenType.Float:
                n = (float)this.token;
                break;
            case JTokenType.Boolean:
                b = (bool)this.token;
                break;
        }
    }

    public JSONObject this[int index] { get { return list[index]; } }

    public JSONObject GetField(string name)
    {
        var obj = token as JObject;
        JToken value;
        if (obj == null || !obj.TryGetValue(name, out value)) return null;
        return new JSONObject(value);
    }

    private static JToken Parse(string json)
    {
        if (string.IsNullOrEmpty(json)) return null;
        try
        {
            using (var reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return JToken.ReadFrom(reader);
        }
        catch (JsonException) { return null; } // bad text reads as a null object, whose fields are all absent
    }
}
