/*
 * Describes one export result; Size is nullable until Store fills it after writing.
 */
namespace Garvovex.Printing.Sense.Repository
{
    using System;

    public class ExportResultMetadata
    {
        public Guid RequestId { get; set; }
        public string FileName { get; set; }
        public string MediaType { get; set; }
        public long? Size { get; set; }
    }
}
