/*
 * Clears all selections on the navigator's connection and reports the filter as applied; there is
 * no field lookup, so no missing response is possible.
 */
namespace Garvovex.Printing.Sense.Filters
{
    using Garvovex.Printing.Sense.Core;

    internal class ClearAllSelectionsRequestResolver : FilterRequestResolver<ClearAllSelectionsRequest>
    {
        public ClearAllSelectionsRequestResolver(ClearAllSelectionsRequest request)
            : base(request)
        {
        }

        protected override FilterResponse Execute(OnlineContentNavigator contentNavigator)
        {
            contentNavigator.Connection.ClearAllSelections();
            return new AppliedFilterResponse();
        }
    }
}
