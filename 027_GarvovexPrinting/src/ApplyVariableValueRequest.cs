/*
 * Filter request that pairs a variable id with a string value.
 */
namespace Garvovex.Printing
{
    public class ApplyVariableValueRequest : IFilterRequest
    {
        public string VariableId { get; set; }
        public string Value { get; set; }
    }
}
