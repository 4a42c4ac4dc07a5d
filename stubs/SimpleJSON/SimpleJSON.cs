// Stand-in for the SimpleJSON library: read-only JSONNode/JSONArray over Newtonsoft.Json tokens; a missing key or index gives a node equal to null.
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public class JSONNode
    {
        // null for a missing key or index; a JTokenType.Null token for a JSON null.
        private readonly JToken token;

        internal JSONNode(JToken token)
        {
            this.token = token;
        }

        private bool IsNullLike
        {
            get { return token == null || token.Type == JTokenType.Null; }
        }

        /// <summary>Parses JSON text; blank text gives a node equal to null. A key with no value ("a":,) is left out, as SimpleJSON does; other malformed text throws.</summary>
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON))
            {
                return new JSONNode(null);
            }
            aJSON = Regex.Replace(aJSON, "(,\\s*)?\"(?:[^\"\\\\]|\\\\.)*\"\\s*:\\s*(?=[,}])", "");
            using (var reader = new JsonTextReader(new StringReader(aJSON)) { DateParseHandling = DateParseHandling.None })
            {
                return Wrap(JToken.Load(reader));
            }
        }

        private static JSONNode Wrap(JToken t)
        {
            return t is JArray ? new JSONArray(t) : new JSONNode(t);
        }

        /// <summary>The number of entries of an array or object; 0 for any other node.</summary>
        public int Count
        {
            get { return token is JContainer container ? container.Count : 0; }
        }

        public JSONNode this[int aIndex]
        {
            get
            {
                var array = token as JArray;
                return array != null && aIndex >= 0 && aIndex < array.Count ? Wrap(array[aIndex]) : new JSONNode(null);
            }
        }

        public JSONNode this[string aKey]
        {
            get
            {
                var obj = token as JObject;
                JToken child;
                return obj != null && aKey != null && obj.TryGetValue(aKey, out child) ? Wrap(child) : new JSONNode(null);
            }
        }

        /// <summary>The text of a string, number or bool; "" for a missing node, null, object or array.</summary>
        public string Value
        {
            get
            {
                var v = token as JValue;
                if (v == null || v.Value == null)
                {
                    return "";
                }
                if (v.Type == JTokenType.Boolean)
                {
                    return (bool)v.Value ? "true" : "false";
                }
                return System.Convert.ToString(v.Value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>The number, or the text parsed as a number, truncated to int; 0 if it is not a number.</summary>
        public int AsInt
        {
            get
            {
                double d;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
            }
        }

        /// <summary>The whole number, as long; 0 if it is not one.</summary>
        public long AsLong => long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l) ? l : 0;

        public override string ToString()
        {
            return token == null ? "" : token.ToString(Formatting.None);
        }

        public override bool Equals(object obj)
        {
            return obj is JSONNode other && ReferenceEquals(token, other.token);
        }

        public override int GetHashCode()
        {
            return token == null ? 0 : RuntimeHelpers.GetHashCode(token);
        }

        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            bool aNull = a is null || a.IsNullLike;
            bool bNull = b is null || (b is JSONNode n && n.IsNullLike);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return a.Equals(b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JToken token) : base(token)
        {
        }
    }
}
