using System;
using System.IO;
using System.Threading.Tasks;
using Autofac.Features.Indexed;
using Garvovex.Printing;
using Garvovex.Printing.Producer;

namespace SelneTroPrintingService
{
    /// <summary>
    /// The tree transformation of the service: a report whose transformation fails is reported, not waited for.
    /// </summary>
    public class ReportService : TreeTransformationServiceImpl
    {
        public ReportService(IContentResolver contentNodeResolverDispatcher, ICompositionService compositionService, IContentTimeoutService timeoutService)
            : base(contentNodeResolverDispatcher, compositionService, timeoutService)
        {
        }

        public TaskCompletionSource<Exception> Failure { get; } = new TaskCompletionSource<Exception>();

        /// <summary>
        /// A report that cannot be composed (no composer for its document, a composer that cannot be made) fails.
        /// </summary>
        public override void OnTransformationCompleted(IReportRequest reportRequest)
        {
            try
            {
                base.OnTransformationCompleted(reportRequest);
            }
            catch (Exception exception)
            {
                Failure.TrySetResult(exception);
            }
        }

        public override void OnTransformationFailure(IReportRequest reportRequest, Exception exception)
        {
            Failure.TrySetResult(exception);
        }
    }

    /// <summary>
    /// Writes the composed report to the output file.
    /// </summary>
    public class FileCompositionService : BaseCompositionService
    {
        private readonly string _outputPath;

        public FileCompositionService(IIndex<Type, IComposer> producerMap, string outputPath) : base(producerMap)
        {
            _outputPath = outputPath;
        }

        public TaskCompletionSource<CompositionMeta> Output { get; } = new TaskCompletionSource<CompositionMeta>();

        protected override Stream CreateOutputStream(IReportProductionRequest reportRequest) => File.Create(_outputPath);

        protected override void AfterCompose(Stream stream, IReportProductionRequest reportRequest, CompositionMeta compositionMeta) => Output.TrySetResult(compositionMeta);

        protected override void OnCompositionError(IReportProductionRequest reportRequest, Exception exception) => Output.TrySetException(exception);
    }
}
