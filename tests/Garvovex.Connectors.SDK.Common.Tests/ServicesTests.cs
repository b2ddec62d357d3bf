using System;
using System.Security.Cryptography;
using Autofac;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.Encryption;
using Garvovex.Connectors.SDK.Common.Exceptions;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Utilities.EventAggregator;
using Garvovex.Connectors.SDK.Common.Utilities.EventAggregator.Events;
using GarvovexView.Qvx.QvxLibrary;
using GarvovexView.Qvx.QvxLibrary.Services;
using Xunit;

namespace Garvovex.Connectors.SDK.Common.Tests
{
    public class ServicesTests
    {
        [Fact]
        public void SourceConfigurationsComeFromTheMetadataXmlAndFallBackToTheConnector()
        {
            // The top-level SelectPrerequisiteType and RequiredSelectProperties are the fallback
            // for configurations without their own. "old" is Hidden, so only "pg" is listed.
            var xml = "<ConnectorMetadata><SelectPrerequisiteType>Owner</SelectPrerequisiteType>"
                + "<RequiredSelectProperties><Property><Name>top</Name></Property></RequiredSelectProperties>"
                + "<SourceConfigurationSelectionProperties><Property><Name>sourceType</Name></Property></SourceConfigurationSelectionProperties>"
                + "<SourceConfigurations><SourceConfiguration><Id>pg</Id><DisplayName>PostgreSQL</DisplayName><SelectPrerequisiteType>OwnerAndDatabaseRequired</SelectPrerequisiteType>"
                + "<Properties><Property><Name>port</Name><Value>5432</Value></Property></Properties><RequiredSelectProperties /></SourceConfiguration>"
                + "<SourceConfiguration><Id>old</Id><DisplayName>Old</DisplayName><Hidden>true</Hidden></SourceConfiguration></SourceConfigurations></ConnectorMetadata>";
            var service = new Services.ConnectorMetadataService(ConnectorMetadataFactory.Create(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml))));
            Assert.Equal(new[] { "pg" }, System.Linq.Enumerable.Select(service.GetConfigurations(), c => c.Value));
            Assert.Equal("sourceType", service.GetSourceConfigurationSetId());
            Assert.Equal("5432", service.GetConnectorProperties("pg")[0].Value);
            // pg declares an empty RequiredSelectProperties, which counts as its own list instead
            // of falling back to "top".
            Assert.Empty(service.GetRequiredSelectProperties("pg", out var type));
            Assert.Equal(Metadata.SelectPrerequisiteType.OwnerAndDatabaseRequired, type);
            // An unknown id falls back to the connector-level list and type.
            Assert.Equal("top", service.GetRequiredSelectProperties("none", out type)[0].Name);
            Assert.Equal(Metadata.SelectPrerequisiteType.Owner, type);
        }

        [Fact]
        public void CachedValueExpiresAfterItsMinutes()
        {
            var now = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // UtcNow is injected so expiry is tested without waiting.
            var cache = new InMemoryCachingService("p") { UtcNow = () => now };
            cache.SaveValue("k", "v", 10);
            now = now.AddMinutes(9);
            Assert.Equal("v", cache.GetValue("k"));
            now = now.AddMinutes(2);
            // At 11 of the 10 minutes the value is gone.
            Assert.False(cache.GetObject<string>("k").WasFound);
            // After expiry, Remove finds nothing to remove.
            Assert.False(cache.Remove("k"));
        }

        private class ConnectReplier : ISubscriber<RequestReceivedEventProxy>
        {
            public void Handler(RequestReceivedEventProxy message)
            {
                // Returning without feedback lets the proxy use its default handler.
                if (message.Request.Command != QvxCommand.QvxConnect) return;
                message.Reply = new QvxReply(QvxResult.QvxError, null, "from subscriber");
                // Replied feedback is what makes the proxy return message.Reply.
                message.SetFeedback(QvxCommandProxyFeedback.Replied);
            }
        }

        /// <summary>The proxy answers with a subscriber's reply, and falls back to the server's own handling otherwise.</summary>
        [Fact]
        public void PublishedRequestIsAnsweredBySubscriberOrDefaultHandler()
        {
            var aggregator = new EventAggregator();
            var subscriber = new ConnectReplier();
            aggregator.Subscribe(subscriber);
            var proxy = new QvxCommandProxy(request => new QvxReply(QvxResult.QvxOK, new[] { "default" }, null));
            // This listener publishes each request and hands back whatever reply and feedback
            // subscribers set.
            proxy.AddListener((QvxRequest request, out QvxReply reply) =>
            {
                var message = new RequestReceivedEventProxy(request);
                aggregator.Publish(message);
                reply = message.Reply;
                return message.Feedback;
            });

            Assert.Equal("from subscriber", proxy.HandleRequest(new QvxRequest { Command = QvxCommand.QvxConnect }).ErrorMessage);
            Assert.Equal("default", proxy.HandleRequest(new QvxRequest { Command = QvxCommand.QvxDisconnect }).OutputValues[0]);
            aggregator.Unsubscribe(subscriber);
            // Once unsubscribed, connect falls through to the default handler.
            Assert.Equal(QvxResult.QvxOK, proxy.HandleRequest(new QvxRequest { Command = QvxCommand.QvxConnect }).Result);
        }

        [Fact]
        public void CommandFactoryRefusesUnknownCommand()
        {
            var builder = new ContainerBuilder();
            builder.RegisterType<GetDatabasesCommand>().Keyed<IConnectorCommand>("getDatabases");
            builder.RegisterType<CommandFactory>().As<ICommandFactory>();
            using (var container = builder.Build())
            {
                // An unregistered key is reported as a UserNotificationException.
                Assert.Throws<UserNotificationException>(() => container.Resolve<ICommandFactory>().Create("getNothing"));
            }
        }
    }
}
