/*
 * Filter request that assigns one string value to a variable named by id.
 */
namespace Garvovex.Printing.Sense.Core
{
    public class ApplyVariableValueRequest : IFilterRequest
    {
        public string VariableId { get; set; }
        public string Value { get; set; }
    }

}
