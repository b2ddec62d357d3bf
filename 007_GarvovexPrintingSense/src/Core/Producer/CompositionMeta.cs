/*
 * Carries the file extension and media type that describe a produced output.
 */
namespace Garvovex.Printing.Sense.Core.Producer
{
    public class CompositionMeta
    {
        public string FileExtension { get; set; }
        public string MediaType { get; set; }
    }
}
