using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Garvovex.Printing.Producer;
using Garvovex.Printing.Trees;
using Garvovex.Printing.Trees.Template;
using Xunit;

namespace Garvovex.Printing.Tests
{
    public class TreeTransformationTests
    {
        static IContainer Build(AnsweringResolver resolver)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<GarvovexPrintingModule>();
            // The one composer is registered under every template type used as a root here,
            // because composers are looked up by Type.
            builder.RegisterType<LeafComposer>().Keyed<IComposer>(typeof(PageTemplate)).Keyed<IComposer>(typeof(ImageTemplate)).Keyed<IComposer>(typeof(EmptyTemplate));
            // A single instance that is shared as itself and as ICompositionService, so tests read
            // the output of the instance that actually composed the report.
            builder.RegisterType<MemoryCompositionService>().AsSelf().As<ICompositionService>().SingleInstance();
            builder.RegisterInstance(resolver).As<IContentResolver>();
            // A single instance, so the service set on the resolver is the same one the container
            // hands out.
            builder.RegisterType<TreeTransformationServiceImpl>().As<ITreeTransformationService>().SingleInstance();
            var container = builder.Build();
            // Resolver and service need each other, so the service is set on the resolver only
            // after the container exists.
            resolver.Service = container.Resolve<ITreeTransformationService>();
            return container;
        }

        static ReportRequest Report(TemplateNode root) =>
            new ReportRequest(new Template(new TemplateTree(root)), new OutputSettings(), Guid.NewGuid(), ContentNodeEmptyStrategy.AddStaticContent, "")
            {
                // Every content request is expected to carry this priority.
                Priority = 8,
                DocumentReloadTimestamps = new Dictionary<Guid, DateTime?>()
            };

        [Fact]
        public void ReportRequestIsTransformedAndComposed()
        {
            var resolver = new AnsweringResolver();
            using (var container = Build(resolver))
            {
                var report = Report(new PageTemplate(new ImageTemplate(), new ImageTemplate()));
                resolver.Service.Process(report);

                // A timeout, so a report that never completes fails the test instead of hanging.
                Assert.True(container.Resolve<MemoryCompositionService>().Output.Task.Wait(5000));
                // One byte per image, in template order.
                Assert.Equal(new byte[] { 1, 2 }, container.Resolve<MemoryCompositionService>().Output.Task.Result);
                Assert.Equal(2, resolver.Requests.Count);
                Assert.All(resolver.Requests.Cast<IContentNodeRequest>(), r =>
                {
                    // Each request carries the report's RequestId and priority, and has an
                    // absolute timeout set.
                    Assert.Equal(report.RequestId, r.TransformationId);
                    Assert.Equal(8, r.Priority);
                    Assert.NotNull(r.AbsoluteTimeout);
                });
                Assert.True(report.ContentTree.IsResolved());
            }
        }

        [Fact]
        public void OfflineTemplateWithNoContentIsDroppedAndReportCompletes()
        {
            var resolver = new AnsweringResolver();
            using (var container = Build(resolver))
            {
                resolver.Service.Process(Report(new PageTemplate(new EmptyTemplate(), new ImageTemplate())));
                Assert.True(container.Resolve<MemoryCompositionService>().Output.Task.Wait(5000));
                // The empty template adds nothing, so only the image's byte 1 is left.
                Assert.Equal(new byte[] { 1 }, container.Resolve<MemoryCompositionService>().Output.Task.Result);
            }

            resolver = new AnsweringResolver();
            using (var container = Build(resolver))
            {
                // A root that yields no content leaves the tree without a root, yet the report
                // still completes with empty output.
                var report = Report(new EmptyTemplate());
                resolver.Service.Process(report);
                Assert.True(container.Resolve<MemoryCompositionService>().Output.Task.Wait(5000));
                Assert.Empty(container.Resolve<MemoryCompositionService>().Output.Task.Result);
                Assert.Null(report.ContentTree.Root);
            }
        }

        [Fact]
        public void TimedOutRequestIsRetriedWithHigherPriorityThenDropped()
        {
            var resolver = new AnsweringResolver { Answer = false };
            using (var container = Build(resolver))
            {
                // Cast to the concrete service to reach OnTimeout.
                var service = (TreeTransformationService)resolver.Service;
                var report = Report(new ImageTemplate());
                report.Priority = 5;
                service.Process(report);
                var request = (IContentNodeRequest)resolver.Requests.Single();

                // Each timeout re-sends the same request object with its priority one higher: 5
                // becomes 6, 7, and so on.
                for (var retry = 1; retry <= TcTransformationConfig.DefaultMaxFailureRetry; retry++)
                {
                    service.OnTimeout(request);
                    Assert.Same(request, resolver.Requests.Last());
                    Assert.Equal(5 + retry, request.Priority);
                }
                // The original request plus one resend per allowed retry.
                Assert.Equal(1 + TcTransformationConfig.DefaultMaxFailureRetry, resolver.Requests.Count);

                // Retries used up: the failure is applied, the node removed and the report completes empty.
                service.OnTimeout(request);
                Assert.Equal(1 + TcTransformationConfig.DefaultMaxFailureRetry, resolver.Requests.Count);
                Assert.Null(report.ContentTree.Root);
                Assert.True(container.Resolve<MemoryCompositionService>().Output.Task.Wait(5000));
                Assert.Empty(container.Resolve<MemoryCompositionService>().Output.Task.Result);
                // A dropped request no longer accepts responses.
                Assert.False(service.Accepts(new ImageContentNodeResponse((BaseContentNodeRequest)request, new byte[0])));
            }
        }

        [Fact]
        public void StoppedReportDropsLateResponses()
        {
            var resolver = new AnsweringResolver { Answer = false };
            using (Build(resolver))
            {
                var report = Report(new ImageTemplate());
                resolver.Service.Process(report);
                var response = new ImageContentNodeResponse((BaseContentNodeRequest)resolver.Requests.Single(), new byte[] { 1 });
                Assert.True(resolver.Service.Accepts(response));

                // Stop returns true for a running report. After that, responses for its requests
                // are refused.
                Assert.True(resolver.Service.Stop(report.RequestId));
                Assert.False(resolver.Service.Accepts(response));
                // Processing the late response anyway leaves the tree unresolved.
                resolver.Service.Process(response);
                Assert.False(report.ContentTree.IsResolved());
            }
        }
    }
}
