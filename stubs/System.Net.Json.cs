// Stand-in for the System.Net.Json library (JsonTextParser and its JSON object model): the parsing and writing are
// handed to System.Text.Json; ToString() writes JSON that Parse reads back.
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace System.Net.Json
{
    public abstract class JsonObject
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public string Name { get; protected set; }

        public abstract object GetValue();

        internal abstract JsonNode ToNode();

        public override string ToString()
        {
            JsonNode node = ToNode();
            return node == null ? "null" : node.ToJsonString(Options);
        }

        internal static JsonObject FromNode(string name, JsonNode node)
        {
            if (node is System.Text.Json.Nodes.JsonObject obj)
            {
                JsonObjectCollection collection = new JsonObjectCollection(name);
                foreach (KeyValuePair<string, JsonNode> pair in obj) collection.Add(FromNode(pair.Key, pair.Value));
                return collection;
            }
            if (node is JsonArray array)
            {
                JsonArrayCollection collection = new JsonArrayCollection(name);
                foreach (JsonNode item in array) collection.Add(FromNode(null, item));
                return collection;
            }
            if (node == null) return new JsonLiteralValue(name, null);
            switch (node.GetValueKind())
            {
                case JsonValueKind.String: return new JsonStringValue(name, node.GetValue<string>());
                case JsonValueKind.Number: return new JsonLiteralValue(name, node.GetValue<double>());
                default: return new JsonLiteralValue(name, node.GetValue<bool>());
            }
        }
    }

    public class JsonStringValue : JsonObject
    {
        readonly string value;

        public JsonStringValue(string name, string value)
        {
            Name = name;
            this.value = value;
        }

        public override object GetValue() { return value; }

        internal override JsonNode ToNode() { return JsonValue.Create(value); }
    }

    // Numbers (as double), true/false and null read by the parser.
    class JsonLiteralValue : JsonObject
    {
        readonly object value;

        public JsonLiteralValue(string name, object value)
        {
            Name = name;
            this.value = value;
        }

        public override object GetValue() { return value; }

        internal override JsonNode ToNode() { return value == null ? null : JsonSerializer.SerializeToNode(value); }
    }

    public class JsonObjectCollection : JsonObject
    {
        readonly List<JsonObject> items = new List<JsonObject>();

        public JsonObjectCollection() { }

        internal JsonObjectCollection(string name) { Name = name; }

        public void Add(JsonObject item) { items.Add(item); }

        public JsonObject this[string name] { get { return items.Find(i => i.Name == name); } }

        public override object GetValue() { return items; }

        internal override JsonNode ToNode()
        {
            System.Text.Json.Nodes.JsonObject node = new System.Text.Json.Nodes.JsonObject();
            foreach (JsonObject item in items) node[item.Name] = item.ToNode();
            return node;
        }
    }

    public class JsonArrayCollection : JsonObject
    {
        readonly List<JsonObject> items = new List<JsonObject>();

        public JsonArrayCollection() { }

        public JsonArrayCollection(string name, JsonArrayCollection items) : this(name)
        {
            this.items.AddRange(items.items);
        }

        internal JsonArrayCollection(string name) { Name = name; }

        public void Add(JsonObject item) { items.Add(item); }

        public int Count { get { return items.Count; } }

        public JsonObject this[int index] { get { return items[index]; } }

        public override object GetValue() { return items; }

        internal override JsonNode ToNode()
        {
            JsonArray node = new JsonArray();
            foreach (JsonObject item in items) node.Add(item.ToNode());
            return node;
        }
    }

    public class JsonTextParser
    {
        public JsonObject Parse(string text)
        {
            return JsonObject.FromNode(null, JsonNode.Parse(text));
        }
    }
}
