/*
 * Plain data holders for one recorded exchange. The request side stamps its arrival time in UTC
 * when it is created, and its other values are filled in later. Every value on the response side
 * can be set.
 */
using System;
using System.Net;
using System.Collections.Specialized;

namespace SelneTro.Common.Communication.Server
{
    public class HttpRequestRecording
    {
        public HttpRequestRecording(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; }

        /// <summary>
        /// Fixed when the object is constructed, and it has no setter.
        /// </summary>
        public DateTime ArrivalTime { get; } = DateTime.UtcNow;

        public DateTime HandleTime { get; set; }

        public string Method { get; set; }

        public Uri Url { get; set; }

        public NameValueCollection Headers { get; set; }

        public string Body { get; set; }

        public long? BodyLength { get; set; } = null;
    }

    public class HttpResponseRecording
    {
        public DateTime ServeTime { get; set; }
        public HttpStatusCode? StatusCode { get; set; }
        public string StatusDescription { get; set; }
        public NameValueCollection Headers { get; set; }
        public string Body { get; set; }
        public long? BodyLength { get; set; } = null;
    }
}
