/*
 * Pairs a statistics correlation id with a processing time value.
 */
namespace Garvovex.Printing
{
    public class RequestPerformance
    {
        public string StatsCorrelationId { get; set; }

        public int ProcessingTime { get; set; }
    }
}
