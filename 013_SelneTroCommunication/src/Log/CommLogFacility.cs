/*
 * Log facilities; ICommLogManager.GetLogger takes one to choose a logger.
 */
namespace SelneTro.Communication.Log
{
    public enum CommLogFacility
    {
        Audit,
        Security,
        System,
        ServerCommunication,
        SseEventStream,
        Subscription
    }
}
