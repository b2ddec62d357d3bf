/*
 * Filter request that names one field by its id.
 */
namespace Garvovex.Printing
{
    public class ClearFieldSelectionRequest : IFilterRequest
    {
        public string FieldId { get; set; }
    }
}
