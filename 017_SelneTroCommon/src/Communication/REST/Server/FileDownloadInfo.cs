/*
 * Holds the server-side path of a file to send in a REST response, the file name offered to the
 * client and its content type.
 */
namespace SelneTro.Common.Communication.REST.Server
{
    using SelneTro.Communication.Communication;

    public class FileDownloadInfo
    {
        public string ClientFileName { get; private set; }

        public string ServerFilePath { get; private set; }

        public string ContentType { get; private set; }

        public FileDownloadInfo(string serverFilePath, string clientFileName, string contentType)
        {
            this.ClientFileName = clientFileName;
            this.ServerFilePath = serverFilePath;
            this.ContentType = contentType;
        }

        /// <summary>
        /// Builds the Content-Disposition header value from ClientFileName through HttpConstants.
        /// </summary>
        public string GetContentDisposition()
        {
            return HttpConstants.GenerateContentDispositionValue(this.ClientFileName);
        }
    }
}
