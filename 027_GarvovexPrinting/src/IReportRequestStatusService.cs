/*
 * Declares report request states and a contract to set or remove a request's status by Guid.
 */
using System;

namespace Garvovex.Printing
{
    public enum ReportRequestStatus
    {
        Queued,
        Processing,
        Completed,
        Canceled,
        Failed
    }

    public interface IReportRequestStatusService
    {
        void SetStatus(Guid requestId, ReportRequestStatus processing);
        void Remove(Guid requestId);
    }
}
