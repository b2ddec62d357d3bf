/*
 * Holds a bookmark's state pages as a JSON value, with the StatePages property written and read
 * under the qStatePages key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class BookmarkStateFieldPages : IBookmarkStateFieldPages
    {
        private IEnumerable<BookmarkFieldPageEx> _statePages = default;
        [JsonProperty("qStatePages")]
        public IEnumerable<BookmarkFieldPageEx> StatePages { get { return _statePages; } set { _statePages = value; } }
    }
}
