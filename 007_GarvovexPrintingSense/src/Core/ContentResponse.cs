/*
 * Pairs a content node request with its node response and exposes the response's members as its
 * own by forwarding reads and writes to Response. ExecutionTime and QueueTime are the only values
 * stored on the pair itself, and RequestId comes from Response rather than from Request.
 */
using System;

namespace Garvovex.Printing.Sense.Core
{
    public class ContentResponse : IContentResponse
    {
        /// <summary>
        /// Neither argument is checked, so Response must be set before any forwarded member is
        /// read.
        /// </summary>
        public ContentResponse(IContentNodeRequest request, IContentNodeResponse response)
        {
            Request = request;
            Response = response;
        }

        public IContentNodeRequest Request { get; set; }

        public IContentNodeResponse Response { get; set; }

        public int ExecutionTime { get; set; }
        public int QueueTime { get; set; }

        // 027's response members are the paired node response's.
        public Guid RequestId => Response.RequestId;
        public Guid EngineId { get => Response.EngineId; set => Response.EngineId = value; }
        public Guid ConnectionId { get => Response.ConnectionId; set => Response.ConnectionId = value; }
        public Guid ExecutionId { get => Response.ExecutionId; set => Response.ExecutionId = value; }
        public string ConnectionString { get => Response.ConnectionString; set => Response.ConnectionString = value; }
        public int Priority { get => Response.Priority; set => Response.Priority = value; }
        public RequestPerformance Performance { get => Response.Performance; set => Response.Performance = value; }
        public ContentReqestMetadata ResponseMetadata { get => Response.ResponseMetadata; set => Response.ResponseMetadata = value; }
    }
}
