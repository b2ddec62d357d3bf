/*
 * Content node response that carries an image as raw bytes and is tied to its originating request.
 */
namespace Garvovex.Printing
{
    public class ImageContentNodeResponse : BaseContentNodeResponse
    {
        public byte[] RawData;

        public ImageContentNodeResponse(BaseContentNodeRequest request, byte[] rawData) : base(request)
        {
            // The array reference is kept as given, so later changes made by the caller show
            // through.
            RawData = rawData;
        }
    }
}
