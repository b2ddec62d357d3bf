using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Autofac;
using SelneTro.Logging.Ioc;
using Xunit;

namespace SelneTro.Net.Dns.Tests
{
    public class DnsWrapperTests : IDisposable
    {
        private readonly DnsResponder _responder = new DnsResponder();
        private readonly FakeInterfaces _interfaces = new FakeInterfaces();

        public DnsWrapperTests()
        {
            // The loopback interface is listed so the tests can check that its address is left
            // out.
            _interfaces.Interfaces.Add(new FakeInterface { IsLoopback = true, UnicastAddresses = new[] { IPAddress.Loopback } });
            // The only DNS server is 127.0.0.1. The responder's port reaches DnsClient through its
            // "port" parameter.
            _interfaces.Interfaces.Add(new FakeInterface
            {
                DnsAddressesIPv4 = new[] { IPAddress.Loopback },
                UnicastAddresses = new[] { IPAddress.Parse("192.0.2.10"), IPAddress.Parse("192.0.2.11") }
            });
            // With a single search suffix, an unqualified name is also tried as "name.corp.local".
            _interfaces.Suffixes.Add("corp.local");
        }

        /// <summary>
        /// Joined the way the service container does it (017's QVCommonInjectionModule), with the
        /// client pointed at the responder's port.
        /// </summary>
        private IDns CreateDns(int? port = null)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<LogInjectionModule>();
            // DnsWrapper is a single instance within each container, so every test starts with an
            // empty cache.
            builder.RegisterType<DnsWrapper>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<DnsClient>().AsImplementedInterfaces().WithParameter("port", port ?? _responder.Port);
            builder.RegisterInstance(_interfaces).As<INetworkInterfaceInformation>();
            return builder.Build().Resolve<IDns>();
        }

        [Fact]
        public void GetHostEntry_TriesNameThenSuffixes_AndCachesTheEntry()
        {
            _responder.AddA("srv.corp.local", "10.0.0.5");
            var dns = CreateDns();

            var entry = dns.GetHostEntry("srv");
            Assert.Equal("srv.corp.local", entry.HostName);
            Assert.Equal(new[] { IPAddress.Parse("10.0.0.5") }, entry.AddressList);
            // The bare name is asked first, then the name with the suffix, in that order.
            Assert.Equal(new[] { "srv/1", "srv.corp.local/1" }, _responder.Questions);

            // The second call is answered from the cache: it returns the same object and asks no
            // new question.
            Assert.Same(entry, dns.GetHostEntry("srv"));
            Assert.Equal(2, _responder.Questions.Count);

            var unknown = dns.GetHostEntry("nohost");
            // An unknown name gives an entry with that name and no addresses instead of throwing.
            Assert.Equal("nohost", unknown.HostName);
            Assert.Empty(unknown.AddressList);

            Assert.Equal(IPAddress.Loopback, dns.GetHostEntry("localhost").AddressList.Single());
            // Four questions: two for "srv" and two for "nohost". "localhost" never reaches the
            // server.
            Assert.Equal(4, _responder.Questions.Count);
        }

        [Fact]
        public async Task GetHostEntryAsync_NameWithSuffix_OrAddress()
        {
            _responder.AddA("srv.corp.local", "10.0.0.5");
            _responder.AddPtr("10.0.0.5", "srv.corp.local");
            var dns = CreateDns();

            Assert.Equal(IPAddress.Parse("10.0.0.5"), (await dns.GetHostEntryAsync("SRV.corp.local")).AddressList.Single());
            // A name that already carries the suffix is asked once, as given and with its case
            // kept.
            Assert.Equal(new[] { "SRV.corp.local/1" }, _responder.Questions);

            var byAddress = await dns.GetHostEntryAsync("10.0.0.5");
            Assert.Equal("srv.corp.local", byAddress.HostName);
            Assert.Contains("5.0.0.10.in-addr.arpa/12", _responder.Questions);
            // An address with no PTR record comes back with the address text as its host name.
            Assert.Equal("10.0.0.9", (await dns.GetHostEntryAsync("10.0.0.9")).HostName);

            await Assert.ThrowsAsync<ArgumentException>(() => dns.GetHostEntryAsync(""));
        }

        [Fact]
        public async Task GetHostEntryParallellAsync_TakesTheFirstAnswer()
        {
            _responder.AddA("srv.corp.local", "10.0.0.5");
            // Delaying NXDOMAIN answers by 500 ms lets the suffixed lookup answer first.
            _responder.NotFoundDelay = TimeSpan.FromMilliseconds(500);
            var dns = CreateDns();

            var entry = await dns.GetHostEntryParallellAsync("srv");

            Assert.Equal("srv.corp.local", entry.HostName);
            Assert.Equal(IPAddress.Parse("10.0.0.5"), entry.AddressList.Single());
        }

        [Fact]
        public async Task GetHostEntryParallellAsync_SkipsAFasterLookupThatFindsNothing()
        {
            _responder.AddA("srv.corp.local", "10.0.0.5");
            // Here the found answer is the slow one, so the bare "srv" NXDOMAIN arrives first and
            // has to be passed over.
            _responder.FoundDelay = TimeSpan.FromMilliseconds(500);
            var dns = CreateDns();

            var entry = await dns.GetHostEntryParallellAsync("srv");

            Assert.Equal("srv.corp.local", entry.HostName);
            Assert.Equal(IPAddress.Parse("10.0.0.5"), entry.AddressList.Single());
        }

        [Fact]
        public void GetHostNamesParallel_ReverseLooksUpLocalAddresses()
        {
            _responder.AddPtr("192.0.2.10", "host1.corp.local");
            _responder.AddA("host1.corp.local", "192.0.2.10");
            var dns = CreateDns();

            // The loopback interface's address is left out, and the others keep their listed
            // order.
            Assert.Equal(new[] { IPAddress.Parse("192.0.2.10"), IPAddress.Parse("192.0.2.11") }, dns.GetLocalAddresses());
            Assert.Equal(new[] { "host1.corp.local" }, dns.GetHostNamesParallel());
            Assert.DoesNotContain("1.0.0.127.in-addr.arpa/12", _responder.Questions);
        }

        [Fact]
        public void GetHostNamesParallel_WithoutPtrRecords_ResolvesTheComputerName()
        {
            // Neither address has a PTR record, so the name comes from the machine name plus the
            // suffix.
            _responder.AddA(Environment.MachineName + ".corp.local", "192.0.2.10");
            var dns = CreateDns();

            Assert.Equal(new[] { Environment.MachineName + ".corp.local" }, dns.GetHostNamesParallel());
        }

        [Fact]
        public async Task Lookup_WhenTheServerDoesNotAnswer_GivesNoAddress()
        {
            // The port is read before disposing. After that nothing answers on it.
            var silentPort = _responder.Port;
            _responder.Dispose();
            var dns = CreateDns(silentPort);

            var entry = await dns.GetHostEntryAsync("srv.corp.local");
            Assert.Equal("srv.corp.local", entry.HostName);
            // An unanswered query gives an empty address list, not an exception.
            Assert.Empty(entry.AddressList);
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so each test closes its own responder.
        /// </summary>
        public void Dispose() => _responder.Dispose();

        private class FakeInterfaces : INetworkInterfaceInformation
        {
            public List<INetworkInterfaceDescription> Interfaces { get; } = new List<INetworkInterfaceDescription>();
            public List<string> Suffixes { get; } = new List<string>();
            public IEnumerable<INetworkInterfaceDescription> GetAllNetworkInterfaces() => Interfaces;
            public IEnumerable<string> GetDnsSuffixSearchList() => Suffixes;
        }

        private class FakeInterface : INetworkInterfaceDescription
        {
            public bool IsLoopback { get; set; }
            public IEnumerable<IPAddress> DnsAddressesIPv4 { get; set; } = new IPAddress[0];
            public IEnumerable<IPAddress> DnsAddressesIPv6 { get; set; } = new IPAddress[0];
            public IEnumerable<IPAddress> UnicastAddresses { get; set; } = new IPAddress[0];
        }
    }
}
