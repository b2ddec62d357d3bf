/*
 * Joins any number of strings with commas into one immutable Value, e.g. Create("a","b") gives
 * "a,b". None is a new instance with an empty Value.
 */
using System.Linq;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public class ExtraInfo
    {
        public string Value { get; }

        public static ExtraInfo None => Create();

        public static ExtraInfo Create(params string[] extraInfoValues)
        {
            return new ExtraInfo(string.Join(",", extraInfoValues));
        }

        private ExtraInfo(string extraInfo)
        {
            this.Value = extraInfo;
        }
    }
}
