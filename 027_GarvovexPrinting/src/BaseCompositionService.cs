namespace Garvovex.Printing
{
    #region Using Directives

    using System;
    using System.IO;
    using System.Threading.Tasks;

    using Autofac.Features.Indexed;

    using Garvovex.Printing.Producer;

    #endregion Using Directives

    /// <summary>
    /// Represents a base service for composing templates into other formats.
    /// </summary>
    public abstract class BaseCompositionService : ICompositionService
    {
        #region Private Fields

        /// <summary>
        /// The producer map.
        /// </summary>
        private readonly IIndex<Type, IComposer> _producerMap;

        #endregion Private Fields

        #region Protected Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseCompositionService"/> class.
        /// </summary>
        /// <param name="producerMap">The producer map.</param>
        protected BaseCompositionService(IIndex<Type, IComposer> producerMap)
        {
            this._producerMap = producerMap;
        }

        #endregion Protected Constructors

        #region Public Methods and Operators

        /// <summary>
        /// Composes the specified template into an <see cref="Stream"/>.
        /// </summary>
        /// <param name="reportRequest">The report request.</param>
        // ReSharper disable once AsyncConverter.AsyncWait
        public Task Compose(IReportProductionRequest reportRequest)
        {
            // All checks run synchronously on the caller's thread, so a bad request throws here
            // instead of surfacing through the returned task.
            if (reportRequest.Template == null)
            {
                throw new Exception("Template is null");
            }

            if (reportRequest.Template.Tree == null)
            {
                throw new Exception("T-Tree is null");
            }

            if (reportRequest.Template.Tree.Root == null)
            {
                throw new Exception("T-Tree root is null");
            }

            if (reportRequest.ContentTree == null)
            {
                throw new Exception("C-Tree is null");
            }

            // Composers receive the content tree as is, so it must be fully resolved before any
            // background work starts.
            if (!reportRequest.ContentTree.IsResolved())
            {
                throw new Exception("C-Tree is not resolved");
            }

            // The producer is chosen by the runtime type of the template's root node, so each root
            // node class needs its own composer registered under that exact type; a base type does
            // not match.
            var nodeType = reportRequest.Template.Tree.Root.GetType();
            // The indexer is expected to return null for an unregistered type, which is turned
            // into the unsupported type error below.
            var producer = this._producerMap[nodeType];
            if (producer != null)
            {
                return this.Compose(reportRequest, producer);
            }
            else
            {
                throw new Exception("Unsupported root composition type");
            }
        }

        #endregion Public Methods and Operators

        #region Protected Methods

        /// <summary>
        /// Logic that run right after the composition containing the result of the composition.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="reportRequest">The report request.</param>
        /// <param name="compositionMeta">The meta the composition process might store during
        /// execution.</param>
        protected abstract void AfterCompose(Stream stream, IReportProductionRequest reportRequest, CompositionMeta compositionMeta);

        /// <summary>
        /// Creates the output stream where to write the output document.
        /// </summary>
        /// <returns>
        /// The stream where to write the output document.
        /// </returns>
        /// <param name="reportRequest">The report request.</param>
        protected abstract Stream CreateOutputStream(IReportProductionRequest reportRequest);

        /// <summary>
        /// Response handler if an unhandled error occur during the composition process.
        /// </summary>
        /// <param name="reportRequest">The unmodified report request after a error occurs during the template composition.</param>
        /// <param name="exception">The exception thrown.</param>
        protected abstract void OnCompositionError(IReportProductionRequest reportRequest, Exception exception);

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Composes the specified template into an <see cref="Stream"/>.
        /// </summary>
        /// <param name="reportRequest">The report request.</param>
        /// <param name="producer">
        /// The composer action that receives the report request and a stream as input parameters.
        /// </param>
        private Task Compose(IReportProductionRequest reportRequest, IComposer producer)
        {
            // LongRunning asks for a dedicated thread because a composition can block for a long
            // time writing the output.
            return Task.Factory.StartNew(
                () =>
                    {
                        try
                        {
                            // AfterCompose runs inside the using block, so the stream is still
                            // open when the result is handed over and is disposed right after.
                            using (var outputstream = this.CreateOutputStream(reportRequest))
                            {
                                var meta = producer.Compose(outputstream, reportRequest.Template, reportRequest.ContentTree, reportRequest.OutputSettings);
                                this.AfterCompose(outputstream, reportRequest, meta);
                            }
                        }
                        catch (Exception ex)
                        {
                            this.OnCompositionError(reportRequest, ex);
                        }
                    },
                TaskCreationOptions.LongRunning);            
        }

        #endregion Private Methods
    }
}
