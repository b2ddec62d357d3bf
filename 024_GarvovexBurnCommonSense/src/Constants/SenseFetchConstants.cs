/*
 * Key names for fetched results: the SQS credential and a user comparison.
 */
namespace Garvovex.Burn.Common.Sense.Constants
{
    public class SenseFetchConstants
    {
        public const string SQS_CREDENTIAL = "sqsCredential";
        public const string USER_COMPARE_RESULT = "userCompare";
    }
}
