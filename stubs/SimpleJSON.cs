// Stand-in for the SimpleJSON library (namespace SimpleJSON) used by the Unity game scripts in src/.
// Only the members src/ calls are here. Parsing and writing hand on to System.Text.Json.
//
// Behaviour notes:
//  - Reading a key or index that is not there gives a placeholder node: it is == null, its Value is "",
//    its Count is 0 and it converts to a null string. Indexing it again gives another placeholder.
//    Assigning through a placeholder creates the missing container in its parent
//    (a JSONClass for a string key, a JSONArray for an int index).
//  - On a JSONArray an int index equal to or past the end appends.
//  - Assigning a null string (or a null / placeholder node) stores JSON null; it is written as `null`,
//    reads back as == null, Value "" and a null string.
//  - Numbers and booleans from parsed text keep their text in Value ("3", "true") and are written back
//    unquoted.

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
    /// <summary>Entry point: turns JSON text into a node tree.</summary>
    public static class JSON
    {
        private static readonly JsonDocumentOptions ParseOptions = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip
        };

        /// <summary>Parses JSON text. Malformed text throws System.Text.Json.JsonException.</summary>
        public static JSONNode Parse(string text)
        {
            if (text == null) throw new ArgumentNullException(nameof(text));
            using (JsonDocument doc = JsonDocument.Parse(text, ParseOptions))
            {
                return FromElement(doc.RootElement);
            }
        }

        private static JSONNode FromElement(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONClass obj = new JSONClass();
                    foreach (JsonProperty p in e.EnumerateObject())
                        obj[p.Name] = FromElement(p.Value);
                    return obj;
                case JsonValueKind.Array:
                    JSONArray arr = new JSONArray();
                    foreach (JsonElement item in e.EnumerateArray())
                        arr.Add(FromElement(item));
                    return arr;
                case JsonValueKind.String:
                    return new JSONData(e.GetString());
                case JsonValueKind.Number:
                    return new JSONData(e.GetRawText(), JSONData.Kind.Number);
                case JsonValueKind.True:
                    return new JSONData("true", JSONData.Kind.Bool);
                case JsonValueKind.False:
                    return new JSONData("false", JSONData.Kind.Bool);
                default:
                    return new JSONData(null);
            }
        }
    }

    /// <summary>Base of every node: object, array, value, or a placeholder for something missing.</summary>
    public abstract class JSONNode
    {
        public virtual JSONNode this[string key]
        {
            get { return new JSONPlaceholder(null, key, -1); }
            set { throw new InvalidOperationException(GetType().Name + " cannot hold a key."); }
        }

        public virtual JSONNode this[int index]
        {
            get { return new JSONPlaceholder(null, null, index); }
            set { throw new InvalidOperationException(GetType().Name + " cannot hold an index."); }
        }

        /// <summary>The text of a value node; "" for objects, arrays, JSON null and missing nodes.</summary>
        public virtual string Value
        {
            get { return ""; }
            set { }
        }

        public virtual int Count { get { return 0; } }

        /// <summary>True for a missing-key placeholder or JSON null.</summary>
        internal virtual bool IsNullLike { get { return false; } }

        /// <summary>JSON text of this node; JSON.Parse reads it back.</summary>
        public override string ToString()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                JsonWriterOptions opts = new JsonWriterOptions
                {
                    Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                    SkipValidation = false
                };
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, opts))
                {
                    Write(w);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        internal abstract void Write(Utf8JsonWriter w);

        /// <summary>Null nodes and placeholders become JSON null when stored.</summary>
        internal static JSONNode ForStoring(JSONNode n)
        {
            if (n is null || n.IsNullLike) return new JSONData(null);
            return n;
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s);
        }

        public static implicit operator string(JSONNode n)
        {
            if (n is null || n.IsNullLike) return null;
            return n.Value;
        }

        /// <summary>
        /// Null-like nodes (missing key, JSON null) equal null and each other; a string, or another value
        /// node, compares by text; objects and arrays compare by reference.
        /// Because this is a user-defined ==, C# picks it even for `someString == node` (the string is
        /// converted to a JSONData first), which is why value nodes compare by text.
        /// </summary>
        public static bool operator ==(JSONNode a, object b)
        {
            bool aNull = a is null || a.IsNullLike;
            if (b is string s) return (string)a == s;
            JSONNode bn = b as JSONNode;
            bool bNull = b is null || (!(bn is null) && bn.IsNullLike);
            if (aNull || bNull) return aNull && bNull;
            if (a is JSONData && bn is JSONData) return a.Value == bn.Value;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            if (IsNullLike) return 0;
            if (this is JSONData) return Value.GetHashCode();
            return base.GetHashCode();
        }
    }

    /// <summary>A JSON object; keys keep their insertion order.</summary>
    public class JSONClass : JSONNode
    {
        private readonly List<string> order = new List<string>();
        private readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            get
            {
                JSONNode n;
                if (key != null && items.TryGetValue(key, out n)) return n;
                return new JSONPlaceholder(this, key, -1);
            }
            set
            {
                if (key == null) throw new ArgumentNullException(nameof(key));
                if (!items.ContainsKey(key)) order.Add(key);
                items[key] = ForStoring(value);
            }
        }

        public override int Count { get { return order.Count; } }

        internal override void Write(Utf8JsonWriter w)
        {
            w.WriteStartObject();
            foreach (string k in order)
            {
                w.WritePropertyName(k);
                items[k].Write(w);
            }
            w.WriteEndObject();
        }
    }

    /// <summary>A JSON array. Setting an index equal to or past the end appends.</summary>
    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> list = new List<JSONNode>();

        public override JSONNode this[int index]
        {
            get
            {
                if (index >= 0 && index < list.Count) return list[index];
                return new JSONPlaceholder(this, null, index);
            }
            set
            {
                if (index < 0) throw new ArgumentOutOfRangeException(nameof(index));
                if (index >= list.Count) list.Add(ForStoring(value));
                else list[index] = ForStoring(value);
            }
        }

        public override int Count { get { return list.Count; } }

        public void Add(JSONNode item)
        {
            list.Add(ForStoring(item));
        }

        internal override void Write(Utf8JsonWriter w)
        {
            w.WriteStartArray();
            foreach (JSONNode n in list) n.Write(w);
            w.WriteEndArray();
        }
    }

    /// <summary>A value: string, number, boolean or JSON null. Value is its text.</summary>
    public class JSONData : JSONNode
    {
        internal enum Kind { String, Number, Bool, Null }

        private string text;
        private Kind kind;

        /// <summary>A string value; a null string makes JSON null.</summary>
        public JSONData(string value)
        {
            Value = value;
        }

        internal JSONData(string value, Kind kind)
        {
            text = value;
            this.kind = kind;
        }

        public override string Value
        {
            get { return text ?? ""; }
            set
            {
                text = value;
                kind = value == null ? Kind.Null : Kind.String;
            }
        }

        internal override bool IsNullLike { get { return kind == Kind.Null; } }

        internal override void Write(Utf8JsonWriter w)
        {
            switch (kind)
            {
                case Kind.Null: w.WriteNullValue(); break;
                case Kind.Number: w.WriteRawValue(text); break;
                case Kind.Bool: w.WriteBooleanValue(text == "true"); break;
                default: w.WriteStringValue(text); break;
            }
        }
    }

    /// <summary>
    /// What reading a missing key or index gives. It reads as null / "" / empty; assigning through it
    /// creates the missing object or array in its parent (once) and forwards from then on.
    /// </summary>
    internal sealed class JSONPlaceholder : JSONNode
    {
        private readonly JSONNode parent; // null when detached (e.g. indexing a plain value)
        private readonly string key;      // used when not null
        private readonly int index;       // used when key is null
        private JSONNode created;

        internal JSONPlaceholder(JSONNode parent, string key, int index)
        {
            this.parent = parent;
            this.key = key;
            this.index = index;
        }
        // Note: JSONNode overloads ==, so reference checks on nodes here use "is null".

        private T Create<T>(T node) where T : JSONNode
        {
            if (parent is null) throw new InvalidOperationException("Cannot assign through a detached placeholder.");
            if (key != null) parent[key] = node;
            else parent[index] = node;
            created = node;
            return node;
        }

        public override JSONNode this[string k]
        {
            get { return !(created is null) ? created[k] : new JSONPlaceholder(this, k, -1); }
            set { (created ?? Create(new JSONClass()))[k] = value; }
        }

        public override JSONNode this[int i]
        {
            get { return !(created is null) ? created[i] : new JSONPlaceholder(this, null, i); }
            set { (created ?? Create(new JSONArray()))[i] = value; }
        }

        public override string Value
        {
            get { return !(created is null) ? created.Value : ""; }
            set
            {
                if (!(created is null)) created.Value = value;
                else Create(new JSONData(value));
            }
        }

        public override int Count { get { return !(created is null) ? created.Count : 0; } }

        internal override bool IsNullLike { get { return created is null || created.IsNullLike; } }

        internal override void Write(Utf8JsonWriter w)
        {
            if (!(created is null)) created.Write(w);
            else w.WriteNullValue();
        }
    }
}
