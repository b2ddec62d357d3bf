/*
 * Filter request that carries one field selection to apply and holds no logic.
 */
namespace Garvovex.Printing.Sense.Core
{
    public class ApplyFieldSelectionRequest : IFilterRequest
    {
        public FieldSelection Field { get; set; }

    }

}
