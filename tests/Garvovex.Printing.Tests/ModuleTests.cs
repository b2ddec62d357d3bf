using System;
using System.Collections.Generic;
using Autofac;
using Xunit;

namespace Garvovex.Printing.Tests
{
    public class ModuleTests
    {
        /// <summary>
        /// A subclass so it can be registered under the navigator name "test".
        /// </summary>
        class TestConnectionString : ConnectionString
        {
            public TestConnectionString(string connectionString) : base(connectionString) { }
        }

        class TestNavigator : IContentNavigator
        {
            public TestNavigator(TestConnectionString connectionString) { ConnectionString = connectionString; }
            public TestConnectionString ConnectionString { get; }
            /// <summary>
            /// Only the constructor and ConnectionString are used by these tests. Every other
            /// member throws, so any unexpected call fails the test.
            /// </summary>
            public DateTime StartupTimestamp => DateTime.MinValue;
            public DateTime OpenDocumentReloadTimestamp() => throw new NotSupportedException();
            public DateTime LastDocumentReloadTimestamp() => throw new NotSupportedException();
            public DateTime OpenMetadataReloadTimestamp() => throw new NotSupportedException();
            public DateTime LastMetadataReloadTimestamp() => throw new NotSupportedException();
            public IFilterResponse Filter(IFilterRequest request) => throw new NotSupportedException();
            public IEnumerable<IContentResponse> Process(IEnumerable<IContentRequest> requests) => throw new NotSupportedException();
            public void Close() { }
        }

        static IContainer Build()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<GarvovexPrintingModule>();
            // The registration name "test" is the key that a connection string's Navigator value
            // has to match.
            builder.RegisterType<TestConnectionString>().Named<ConnectionString>("test");
            builder.RegisterType<TestNavigator>().Named<IContentNavigator>("test");
            return builder.Build();
        }

        [Fact]
        public void NavigatorIsPickedByTheConnectionStringsNavigator()
        {
            using (var container = Build())
            {
                var factory = container.Resolve<IContentNavigatorFactory>();
                // "Test" resolves the "test" registration and is reported as "test", so the
                // navigator name is lower-cased. The identity keeps its backslash and its case.
                var navigator = Assert.IsType<TestNavigator>(factory.Get(@"Navigator=Test;Identity=dom\user"));
                Assert.Equal("test", navigator.ConnectionString.Navigator);
                Assert.Equal(@"dom\user", navigator.ConnectionString.Identity);

                // A navigator name with no registration throws.
                Assert.ThrowsAny<Exception>(() => factory.Get("Navigator=unknown"));
            }
        }

        [Fact]
        public void BuilderEditsACopy()
        {
            using (var container = Build())
            {
                var original = container.Resolve<Func<string, ConnectionString>>()(@"Navigator=test;Identity=a\b");
                // The builder works on a copy: editing it leaves the original's Identity as it
                // was.
                var builder = container.Resolve<Func<ConnectionString, ConnectionString.Builder>>()(original);
                builder.Identity = @"c\d";

                var edited = builder.GetConnectionString();
                Assert.Equal(@"c\d", edited.Identity);
                Assert.Equal("test", edited.Navigator);
                Assert.Equal(@"a\b", original.Identity);
            }
        }
    }
}
