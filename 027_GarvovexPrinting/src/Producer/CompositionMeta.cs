/*
 * Holds a file extension and media type that describe produced output.
 */
namespace Garvovex.Printing.Producer
{
    public class CompositionMeta
    {
        public string FileExtension { get; set; }
        public string MediaType{ get; set; }
    }
}
