/*
 * Each instance is one node in a tree of members, with an empty child list from construction.
 * NodeScriptTemplate turns the node's dimension name, own name and MaxDeep into a Descendants
 * expression. IsLeaf is true exactly when MaxDeep is 0.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Connectors.Essbase.DataContracts
{
    [System.Diagnostics.DebuggerDisplay("{Name} - {Nodes.Count} nodes")]
    public class MemberInfo
    {
        public MemberInfo()
        {
            Nodes = new List<MemberInfo>();
        }

        public MemberInfo(string name, string alias)
            : this()
        {
            Name = name;
            Alias = alias;
        }

        public string Name { set; get; }

        public string Alias { get; set; }

        public List<MemberInfo> Nodes { set; get; }

        public bool IsDimension { get; set; }

        public string DimensionName { get; set; }

        public string NodeScriptTemplate
        {
            get
            {
                // A dimension node always uses the Descendants form, even at depth 0. For a member
                // with DimensionName "Year" and Name "Q1", MaxDeep 0 gives "Year.Q1" and MaxDeep 2
                // gives "Descendants (Year.Q1, 2, Leaves)".
                if (IsDimension)
                    return string.Format("Descendants ({0}, {1}, Leaves)", DimensionName, MaxDeep);

                if (MaxDeep == 0) return $"{DimensionName}.{Name}";
                return string.Format("Descendants ({0}.{1}, {2}, Leaves)", DimensionName, Name, MaxDeep);
            }
        }

        public int Level { set; get; }

        /// <summary>
        /// Newtonsoft skips MaxDeep when serializing, but NodeScriptTemplate and IsLeaf still read
        /// it.
        /// </summary>
        [JsonIgnore]
        public int MaxDeep { set; get; }

        public bool IsLeaf => MaxDeep == 0;
    }
}
