namespace Garvovex.Printing.Sense.Core
{
    /// <summary>
    /// Pairs a content request with its result, plus the time spent running it and waiting in the
    /// queue.
    /// </summary>
    public class ContentResponse : IContentResponse
    {
        public ContentResponse(IContentNodeRequest request, IContentNodeResponse response)
        {
            Request = request;
            Response = response;
        }

        public IContentNodeRequest Request { get; set; }

        public IContentNodeResponse Response { get; set; }

        public int ExecutionTime { get; set; }
        public int QueueTime { get; set; }
    }
}
