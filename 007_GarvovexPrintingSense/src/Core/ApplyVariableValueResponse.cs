/*
 * Applied-filter response carrying one extra string, PreviousValue, besides the execution time.
 */
namespace Garvovex.Printing.Sense.Core
{
    public class ApplyVariableValueResponse : AppliedFilterResponse
    {
        public string PreviousValue { get; set; }
    }

}
