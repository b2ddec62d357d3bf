/*
 * Outcome of a licence operation. It can only be built through the static factories, since the
 * constructor and setters are private. Successful may carry extra info, while Failed stores its
 * reason in AdditionalInfo.
 */
namespace APIConnectorInterfaces.Licensing
{
    public class LefResult
    {
        public static LefResult Successful()
        {
            return new LefResult { Success = true };
        }

        public static LefResult Successful(string extraInfo)
        {
            return new LefResult { Success = true, AdditionalInfo = extraInfo };
        }

        public static LefResult Failed(string reason)
        {
            return new LefResult { Success = false, AdditionalInfo = reason };
        }

        public bool Success { get; private set; }
        public string AdditionalInfo { get; private set; }

        private LefResult()
        {
        }
    }
}
