/*
 * Result of setting a variable that also returns the value it had before.
 */
namespace Garvovex.Printing
{
    public class ApplyVariableValueResponse : AppliedFilterResponse
    {
        public string PreviousValue { get; set; }
    }
}
