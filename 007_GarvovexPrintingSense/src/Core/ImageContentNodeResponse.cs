/*
 * Content node response carrying raw image bytes for the request id it answers, held in a public
 * writable field.
 */
using System;

namespace Garvovex.Printing.Sense.Core
{
    public class ImageContentNodeResponse : BaseContentNodeResponse
    {
        /// <summary>
        /// Raw data, filled if requested
        /// </summary>
        public byte[] RawData;

        public ImageContentNodeResponse(Guid requestId, byte[] rawData) : base(requestId)
        {
            RawData = rawData;
        }
    }
}
