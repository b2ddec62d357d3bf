/*
 * Clears the selections of one field looked up by its identifier. It reports missing when the
 * connection returns no field, and applied otherwise, without checking whether the field had any
 * selection.
 */
namespace Garvovex.Printing.Sense.Filters
{
    using Garvovex.Printing.Sense.Core;

    internal class ClearFieldSelectionRequestResolver : FilterRequestResolver<ClearFieldSelectionRequest>
    {
        public ClearFieldSelectionRequestResolver(ClearFieldSelectionRequest request)
            : base(request)
        {
        }

        protected override FilterResponse Execute(OnlineContentNavigator contentNavigator)
        {
            var field = contentNavigator.Connection.GetField(this.Request.FieldId);
            if (field == null)
            {
                return new MissingFilterResponse();
            }

            field.ClearSelections();
            return new AppliedFilterResponse();
        }
    }
}
