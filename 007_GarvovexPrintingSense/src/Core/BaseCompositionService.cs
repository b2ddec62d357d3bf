/*
 * Validates a report request's template tree, picks a composer keyed by the runtime type of the
 * tree's root, and runs composition on a background task. Subclasses supply the output stream,
 * receive that stream and the returned metadata after composing, and are handed any exception
 * raised along the way. Dispose cancels the shared token, so a task that has not started yet is
 * skipped; a task already running is not interrupted.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Garvovex.Printing.Sense.Core.Producer;
using Autofac.Features.Indexed;

namespace Garvovex.Printing.Sense.Core
{
    public abstract class BaseCompositionService : ICompositionService, IDisposable
    {
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        private readonly IIndex<Type, IComposer> _producerMap;

        protected BaseCompositionService(IIndex<Type, IComposer> producerMap)
        {
            _producerMap = producerMap;
        }

        /// <summary>
        /// The checks run from the template down to a resolved tree and throw synchronously on the
        /// caller's thread before any task starts; only later failures reach OnCompositionError.
        /// </summary>
        public void Compose(ReportRequest reportRequest)
        {
            if (reportRequest.Template == null)
            {
                throw new Exception("Template is null");
            }

            if (reportRequest.Template.Tree == null)
            {
                throw new Exception("Tree is null");
            }

            if (reportRequest.Template.Tree.Root == null)
            {
                throw new Exception("Tree root is null");
            }

            if (!reportRequest.Template.Tree.IsResolved())
            {
                throw new Exception("Tree is not resolved");
            }

            Type type = reportRequest.Template.Tree.Root.GetType();

            // The key is the exact runtime type of the root, so a root subclass needs its own
            // composer registration.
            IComposer producer = _producerMap[type];
            if (producer != null)
            {
                // Returns without waiting; composition results arrive only through AfterCompose,
                // failures through OnCompositionError.
                ComposeAsync(reportRequest, producer);
            }
        }

        public void Dispose()
        {
            _cts.Cancel();
        }

        private void ComposeAsync(ReportRequest reportRequest, IComposer producer)
        {
            Task.Run(() =>
            {
                try
                {
                    // The stream is disposed as soon as AfterCompose returns, so subclasses must
                    // finish with it inside AfterCompose. Exceptions from CreateOutputStream,
                    // Compose or AfterCompose all land in the catch below.
                    using (var stream = CreateOutputStream(reportRequest))
                    {
                        var meta = producer.Compose(stream, reportRequest.Template, reportRequest.OutputSettings);
                        AfterCompose(stream, reportRequest, meta);
                    }
                }
                catch (Exception exception)
                {
                    OnCompositionError(reportRequest, exception);
                }
            }, _cts.Token);
        }

        protected abstract Stream CreateOutputStream(ReportRequest reportRequest);

        protected abstract void AfterCompose(Stream stream, ReportRequest reportRequest, CompositionMeta compositionMeta);

        protected abstract void OnCompositionError(ReportRequest reportRequest, Exception exception);
    }
}
