using System.IO;

namespace SelneTro.Common.Communication.Server
{
    /// <summary>
    /// Represents a Multipart Formdata part as hosted in a http request
    /// </summary>
    public interface IFormdataPart
    {
        // example:
        // Content-Disposition: attachment; filename="html5.png"
        string Boundary { get; }
        string ContentDispositionType { get; }
        string Name { get; }
        string Filename { get; }
        /// <summary>
        /// This is a method rather than a property because it hands back a stream over the part's
        /// body.
        /// </summary>
        Stream GetContentStream();
        // example:
        // Content-Type: image/png
        string ContentType { get; }
        /// <summary>
        /// Empty or null when the part carries no transfer-encoding header.
        /// </summary>
        string ContentTransferEncoding { get; }
    }
}
