namespace APIConnectorInterfaces.SynchronisationAndThrottling.Throttling
{
    /// <summary>
    /// Spaces out network calls so no more than one starts within the set interval.
    /// </summary>
    public interface ICallThrottler
    {

        /// <summary>
        /// Sets the global call throttling for all simultaneous netowrk calls ACROSS ALL SESSIONS to be the minimum number of MS BETWEEN CALLS
        /// </summary>
        /// <param name="ms"></param>
        void SetMinimumMilliSecondsBetweenRequests(int ms);

        /// <summary>
        /// Waits if needed to service the network call throttling deisgned to stop people hitting APIs hard 
        /// </summary>
        void Wait();
    }
}
