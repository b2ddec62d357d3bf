/*
 * Pairs a stored value with the name shown for it; ToString returns the friendly name, which the
 * one-argument constructor sets to the value itself.
 */
namespace APIConnectorInterfaces.Tables_and_Data.Parameters
{
    public class PossibleParameterValue
    {
        public readonly string FriendlyName;
        public readonly string Value;

        public PossibleParameterValue() { }
        public PossibleParameterValue(string value, string friendlyName) { FriendlyName = friendlyName; Value = value; }
        public PossibleParameterValue(string value) : this(value, value) { }

        public override string ToString()
        {
            return FriendlyName;
        }
    }
}
