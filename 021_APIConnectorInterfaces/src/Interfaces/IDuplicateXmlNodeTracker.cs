using System.Collections.Generic;
using System.Xml;

namespace APIConnectorInterfaces.Interfaces
{
    /// <summary>
    /// Counts repeated XML nodes so duplicates can be left out of the output.
    /// </summary>
    public interface IDuplicateXmlNodeTracker
    {

        int DuplicateCount { get;}
        int UniqueCount { get; }

        /// <summary>
        /// Tracks a node an returns true if it is unique
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        bool Track(XmlNode n);


        /// <summary>
        /// Filters the given nodes down to those not already seen, in the same way Track decides
        /// uniqueness.
        /// </summary>
        IList<XmlNode> GetUniques(IEnumerable<XmlNode> nodes);
    }
}
