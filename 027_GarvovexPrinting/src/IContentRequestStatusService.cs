/*
 * Declares the states a content request can be in, and a contract for setting, reading and
 * removing each request's status by Guid.
 */
using System;

namespace Garvovex.Printing
{
    public enum ContentRequestStatus
    {
        Unknown,
        Processing,
        Completed,
        Failed
    }

    public interface IContentRequestStatusService
    {
        void SetStatus(Guid requestId, ContentRequestStatus processing);
        void Remove(Guid requestId);
        ContentRequestStatus GetStatus(Guid requestId);
    }
}
