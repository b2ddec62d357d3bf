/*
 * The states a report request can be in, from queued through completed, canceled or failed.
 */
namespace Garvovex.Printing.Sense.Core
{
    public enum ReportRequestStatus
    {
        Queued,
        Processing,
        Processed,
        Completed,
        Canceled,
        Failed
    }
}
