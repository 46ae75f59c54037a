// Stand-in for the vendored SimpleJSON library: a node that hands parsing on to System.Text.Json.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        private readonly JsonNode m_Node;

        private JSONNode(JsonNode node) { m_Node = node; }

        /// <summary>Parses JSON text; invalid text throws like System.Text.Json does.</summary>
        public static JSONNode Parse(string aJSON) => new JSONNode(JsonNode.Parse(aJSON));

        /// <summary>The JSON text again, compact.</summary>
        public override string ToString() => m_Node == null ? "null" : m_Node.ToJsonString();
    }
}
