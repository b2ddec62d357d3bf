/*
 * Sends one snapshot of collected properties to an Amazon SQS queue. CollectData takes the queue
 * credential that the async fetch helper holds under "sqsCredential", builds a data client from
 * it, stamps the collector with the current UTC time, logs a readable rendering and then sends the
 * JSON rendering. Failures end in one log line, not an exception.
 */
using System;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Sense.DataCollection.AWS;

namespace Garvovex.Burn.Common.Sense.DataCollection
{
    public class CollectDataHelper
    {
        private IAsyncFetchHelper _asyncFetchHelper;

        IDataCollector _dataCollector;

        IDataClientFactory _dataClientFactory;

        private readonly Action<string> _logger;
        
        public CollectDataHelper(IFlowTools flowTools, Action<string> logger)
        {
            this._asyncFetchHelper = flowTools.AsyncFetchHelper;
            this._dataCollector = flowTools.DataCollector;
            this._dataClientFactory = flowTools.DataClientFactory;
            this._logger = logger;
        }

        public CollectDataHelper(IAsyncFetchHelper asyncFetchHelper, IDataCollector dataCollector, IDataClientFactory dataClientFactory, Action<string> logger)
        {
            _asyncFetchHelper = asyncFetchHelper;
            _dataCollector = dataCollector;
            _dataClientFactory = dataClientFactory;

            _logger = logger;
        }

        public void CollectData()
        {
            try
            {
                var credential = _asyncFetchHelper.GetFetchedItem<AwsQueueCredential>("sqsCredential");

                if (credential == null)
                {
                    this._logger("Could not resolve credentials, will not send CollectData");
                    return;
                }

                var dataClient = this._dataClientFactory.CreateDataClient(credential);

                // With forceAdd false, the timestamp is kept only if the collector already has a
                // "timestamp" key. The quoted separators stop the current culture from replacing
                // them.
                this._dataCollector.RegisterPropertyValue("timestamp", DateTime.UtcNow.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'"), false);

                var asJsonStringForDisplay = this._dataCollector.GetAsJsonStringForDisplay();
                this._logger($"Sending CollectData:\n{asJsonStringForDisplay}");

                dataClient.SendData(this._dataCollector.GetAsJsonString());
            }
            catch (Exception)
            {
                // Reached by errors from the fetch helper, the factory or the collector;
                // DataClient.SendData catches and logs its own send errors.
                this._logger("Error when sending CollectData, no data was sent.");
            }
        }
    }
}
