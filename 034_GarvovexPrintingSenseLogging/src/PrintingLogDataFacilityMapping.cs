/*
 * Provides a LogDataFacilityMapping subclass that adds nothing to the base type's default
 * construction.
 */
using SelneTro.Common.Communication;
using SelneTro.Common.Logging;

namespace Garvovex.Printing.Sense.Logging
{
    public class PrintingLogDataFacilityMapping : LogDataFacilityMapping
    {
        public PrintingLogDataFacilityMapping()
        {
        }
    }
}
