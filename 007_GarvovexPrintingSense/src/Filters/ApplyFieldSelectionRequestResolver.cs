/*
 * Selects the requested values in one field. It answers missing when the connection has no such
 * field, and unapplied when none of the requested values is among the field's available values.
 */
using System.Linq;

namespace Garvovex.Printing.Sense.Filters
{
    using Garvovex.Printing.Sense.Core;

    internal class ApplyFieldSelectionRequestResolver : FilterRequestResolver<ApplyFieldSelectionRequest>
    {
        public ApplyFieldSelectionRequestResolver(ApplyFieldSelectionRequest request)
            : base(request)
        {
        }

        protected override FilterResponse Execute(OnlineContentNavigator contentNavigator)
        {
            var field = contentNavigator.Connection.GetField(this.Request.Field.FieldId);
            if (field == null)
            {
                return new MissingFilterResponse();
            }

            var availableFields = field.GetAvailableValues();

            // Example: requested {A, B} with available {B, C} intersect to {B}, so the selection
            // goes ahead and still passes both A and B; requested {D} gives nothing, and no
            // selection is made.
            var intersection = this.Request.Field.Values.Intersect(availableFields);
            if (intersection.Any())
            {
                field.SelectValues(this.Request.Field.Values);
                return new AppliedFilterResponse();
            }

            return new UnappliedFilterResponse();
        }
    }
}
