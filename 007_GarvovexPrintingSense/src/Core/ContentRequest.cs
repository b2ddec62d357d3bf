using SelneTro.Common.Communication.REST.Server;

namespace Garvovex.Printing.Sense.Core
{
    /// <summary>
    /// Wraps one content node request for the content service.
    /// </summary>
    public class ContentRequest : IContentRequest
    {
        public ContentRequest(IContentNodeRequest contentNodeRequest)
        {
            ContentNodeRequest = contentNodeRequest;
        }

        public IContentNodeRequest ContentNodeRequest { get; protected set; }
    }
}
