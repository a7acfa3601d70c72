// Stand-in for SimpleJSON (not served by a registry): the same node as PubSimpleJSON, under the name the game's listeners use.
namespace SimpleJSON
{
	public class JSONNode : PubSimpleJSON.JSONNodeBase<JSONNode>
	{
		public static implicit operator string(JSONNode node)
		{
			return node == null ? null : node.Value;
		}

		public static implicit operator JSONNode(string value)
		{
			return FromString(value);
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.ParseText(aJSON);
		}
	}
}
