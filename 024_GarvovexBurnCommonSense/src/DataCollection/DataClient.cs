/*
 * Wraps an Amazon SQS client bound to one queue and one set of temporary credentials. The
 * constructor builds the client from the credential's key pair, session token and region name.
 * SendData posts a string as one message and writes the outcome to the log rather than throwing.
 */
using System;
using System.Net;
using Amazon;
using Amazon.SQS;
using Amazon.SQS.Model;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Sense.DataCollection.AWS;

namespace Garvovex.Burn.Common.Sense.DataCollection
{
    public class DataClient : IDataClient
    {
        private AmazonSQSClient _awsSqsClient;
        private string _queueUrl;
        private IBurnLogger _logger;

        public DataClient(IBurnLogger logger, AwsQueueCredential credential)
        {
            _logger = logger;
            _queueUrl = credential.QueueUrl;
            
            _awsSqsClient = new AmazonSQSClient(
                credential.AccessKeyId,
                credential.SecretAccessKey,
                credential.SessionToken,
                RegionEndpoint.GetBySystemName(credential.Region));
        }

        public void SendData(string data)
        {
            try
            {
                var sendMessageRequest = new SendMessageRequest
                {
                    QueueUrl = _queueUrl,
                    MessageBody = data,
                };

                var response = _awsSqsClient.SendMessage(sendMessageRequest);
                // Any reply other than HTTP 200 counts as a failure. Exceptions are caught below
                // and logged with their message, so callers of SendData never see a send error.
                if (response.HttpStatusCode != HttpStatusCode.OK)
                {
                    _logger.AppendToLog("Error when sending CollectData");
                    return;
                }

                _logger.AppendToLog("Successfully sent CollectData");
            }
            catch (Exception ex)
            {
                _logger.AppendToLog("Error when sending CollectData " + ex.Message);
            }
        }
    }
}
