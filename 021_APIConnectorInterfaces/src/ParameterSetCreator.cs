/*
 * Static factory methods, one for each ParameterSet subclass, each wrapping the given parameters
 * in a new set; Required builds a MustContain and Optional builds a CanContain.
 */
using APIConnectorInterfaces.Tables_and_Data.Parameters;

namespace APIConnectorInterfaces
{
    public class ParameterSetCreator
    {
        public static MustContain Required(params ParameterBase[] ps) { return new MustContain(ps); }
        public static CanContain Optional(params ParameterBase[] ps) { return new CanContain(ps); }
        public static AtLeastOneOf AtLeastOneOf(params ParameterBase[] ps) { return new AtLeastOneOf(ps); }
        public static AtMostOneOf AtMostOneOf(params ParameterBase[] ps) { return new AtMostOneOf(ps); }
        public static ExactlyOneOf ExactlyOneOf(params ParameterBase[] ps) { return new ExactlyOneOf(ps); }

    }

}
