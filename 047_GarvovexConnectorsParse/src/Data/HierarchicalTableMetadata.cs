using System.Collections.Generic;

namespace Garvovex.Connectors.Parse.Data
{
    /// <summary>A table a parser reads into: its name and its fields in order.</summary>
    public class HierarchicalTableMetadata
    {
        public HierarchicalTableMetadata(string name)
        {
            Name = name;
            Fields = new List<HierarchicalFieldMetadata>();
        }

        public string Name { get; private set; }
        public List<HierarchicalFieldMetadata> Fields { get; private set; }
    }

    public class HierarchicalFieldMetadata
    {
        public HierarchicalFieldMetadata(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
