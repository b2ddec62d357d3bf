/*
 * Filter request that names, by id, the single field whose selection is to be cleared.
 */
namespace Garvovex.Printing.Sense.Core
{
    public class ClearFieldSelectionRequest : IFilterRequest
    {
        public string FieldId { get; set; }

    }

}
