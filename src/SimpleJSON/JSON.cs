/*
 * Static entry point that passes a JSON string to JSONNode.Parse and returns its result.
 */
namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse (string aJSON)
        {
            return JSONNode.Parse (aJSON);
        }
    }
}
