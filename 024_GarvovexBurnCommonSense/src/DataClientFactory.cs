/*
 * Creates a new DataClient on each call, and every client it builds shares the factory's single
 * logger.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Sense.DataCollection;
using Garvovex.Burn.Common.Sense.DataCollection.AWS;

namespace Garvovex.Burn.Common.Sense
{
    public class DataClientFactory : IDataClientFactory
    {
        private IBurnLogger _logger;

        public DataClientFactory(IBurnLogger logger)
        {
            _logger = logger;
        }

        public IDataClient CreateDataClient(GenericCredential credential)
        {
            // The as-cast passes null whenever the credential isn't an AwsQueueCredential.
            return new DataClient(_logger, credential as AwsQueueCredential);
        }
    }
}
