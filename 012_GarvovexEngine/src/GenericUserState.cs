/*
 * Pairs a bookmark with a string id, each held in a plain backing field and mapped to qBookmark
 * and qId for JSON, with nothing assigned at construction.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class GenericUserState : IGenericUserState
    {
        private NxBookmark _bookmark;
        private string _id;

        [JsonProperty("qBookmark")]
        public NxBookmark Bookmark
        {
            get { return _bookmark; }
            set { _bookmark = value; }
        }

        [JsonProperty("qId")]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
