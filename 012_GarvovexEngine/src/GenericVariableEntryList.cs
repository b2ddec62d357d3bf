/*
 * Groups variable entries under a string id, both in plain backing fields mapped to qId and
 * qEntryList; EntryList starts null since no constructor assigns it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class GenericVariableEntryList : IGenericVariableEntryList
    {
        private string _id;
        private IEnumerable<GenericVariableEntry> _entryList;

        [JsonProperty("qId")]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        [JsonProperty("qEntryList")]
        public IEnumerable<GenericVariableEntry> EntryList
        {
            get { return _entryList; }
            set { _entryList = value; }
        }
    }
}
