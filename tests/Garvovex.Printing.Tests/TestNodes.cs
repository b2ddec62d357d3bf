// Test helpers: small template nodes, a content request, a resolver that answers at once and a
// composition service writing to memory, standing in for what the printing service hands in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac.Features.Indexed;
using Garvovex.Printing.Producer;
using Garvovex.Printing.Trees;
using Garvovex.Printing.Trees.Content;
using Garvovex.Printing.Trees.Template;

namespace Garvovex.Printing.Tests
{
    /// <summary>
    /// Yields one content node per page, and each child template is added to it as a reference.
    /// </summary>
    class PageTemplate : OfflineTemplateNode
    {
        public PageTemplate(params TemplateNode[] children) : base(children) { }

        public override IEnumerable<ContentNode> CreateContentNodes(TcTransformationContext ctx)
        {
            var page = new Content { TemplateNode = this };
            foreach (var child in Children) page.AddChildAsRef(child);
            return new[] { page };
        }
    }

    /// <summary>An offline template that yields no content, like a level with no values.</summary>
    class EmptyTemplate : OfflineTemplateNode
    {
        /// <summary>
        /// No children.
        /// </summary>
        public EmptyTemplate() : base(null) { }

        public override IEnumerable<ContentNode> CreateContentNodes(TcTransformationContext ctx) => Enumerable.Empty<ContentNode>();
    }

    class ImageTemplate : OnlineTemplateNode
    {
        public ImageTemplate() : base(null) { }

        /// <summary>
        /// Every image is fetched online through the content resolver.
        /// </summary>
        public override IContentNodeRequest CreateContentNodeRequest(TcTransformationContext ctx) => new ImageRequest();

        public override IEnumerable<ContentNode> ApplyResponse(IContentNodeResponse response, TcTransformationContext ctx) =>
            new[] { new Content { TemplateNode = this, Data = ((ImageContentNodeResponse)response).RawData } };

        /// <summary>
        /// A failed request yields no content, so the node is removed. After retries run out, the
        /// timeout test expects an empty tree.
        /// </summary>
        public override IEnumerable<ContentNode> ApplyFailure(FailureContentNodeResponse response, TcTransformationContext ctx) =>
            Enumerable.Empty<ContentNode>();
    }

    class Content : ContentNode
    {
        public Content() : base(null) { }
        public byte[] Data { get; set; }
    }

    class ImageRequest : BaseContentNodeRequest
    {
        /// <summary>
        /// Every request gets a new id and uses the connection string "Navigator=test".
        /// </summary>
        public ImageRequest() : base(Guid.NewGuid(), "Navigator=test", Guid.Empty) { }
    }

    /// <summary>Answers every request with an image of one byte, 1, 2, ... in order.</summary>
    class AnsweringResolver : IContentResolver
    {
        /// <summary>
        /// Must be set before the first request, because answers are pushed straight into this
        /// service.
        /// </summary>
        public ITreeTransformationService Service;
        /// <summary>
        /// False records requests without answering them, which leaves them pending for the timeout
        /// and stop tests.
        /// </summary>
        public bool Answer = true;
        public readonly List<IContentRequest> Requests = new List<IContentRequest>();

        public void Process(IContentRequest request) => Process(new[] { request });

        public void Process(IEnumerable<IContentRequest> requests)
        {
            // The sequence is copied before any answer is sent; each answer goes back to the
            // service synchronously inside the loop.
            foreach (var request in requests.ToList())
            {
                Requests.Add(request);
                // Each answer's byte is the running request count: the first request gets 1, the
                // second 2. Past 255 the unchecked cast wraps to 0.
                if (Answer) ProcessResponse(new ImageContentNodeResponse((BaseContentNodeRequest)request, new[] { (byte)Requests.Count }));
            }
        }

        public void ProcessResponse(IContentResponse response) => Service.Process((IContentNodeResponse)response);
    }

    class MemoryCompositionService : BaseCompositionService
    {
        /// <summary>
        /// Tests wait on this task with a timeout. Setting the result or exception a second time
        /// throws, so one instance serves only one composition.
        /// </summary>
        public readonly System.Threading.Tasks.TaskCompletionSource<byte[]> Output = new System.Threading.Tasks.TaskCompletionSource<byte[]>();

        public MemoryCompositionService(IIndex<Type, IComposer> producerMap) : base(producerMap) { }

        /// <summary>
        /// A MemoryStream, so AfterCompose can cast it back and copy the bytes with ToArray.
        /// </summary>
        protected override Stream CreateOutputStream(IReportProductionRequest reportRequest) => new MemoryStream();

        protected override void AfterCompose(Stream stream, IReportProductionRequest reportRequest, CompositionMeta compositionMeta) =>
            Output.SetResult(((MemoryStream)stream).ToArray());

        protected override void OnCompositionError(IReportProductionRequest reportRequest, Exception exception) =>
            Output.SetException(exception);
    }

    /// <summary>Writes the bytes of the content tree's leaves in order.</summary>
    class LeafComposer : IComposer
    {
        public CompositionMeta Compose(Stream outputStream, Template template, ContentTree contentTree, OutputSettings settings)
        {
            // Writes only the root's direct children. A null root, where all content was dropped,
            // writes nothing.
            foreach (var leaf in contentTree.Root?.Children.Cast<Content>() ?? Enumerable.Empty<Content>())
                outputStream.Write(leaf.Data, 0, leaf.Data.Length);
            return new CompositionMeta { FileExtension = "bin" };
        }
    }
}
