/*
 * Writes one rendered image straight to the output stream. It takes the image document root of the
 * content tree, finds its image content node, copies the raw bytes unchanged and returns the
 * extension and media type for the configured image type. Only PNG and JPEG are handled; any other
 * type throws NotSupportedException.
 */
using Garvovex.Printing.Sense.Core.Trees.Content;
using Garvovex.Printing.Trees;
using Garvovex.Printing.Trees.Template;
using Garvovex.Printing.Producer;
using System;
using System.IO;

namespace Garvovex.Printing.Sense.Core.Producer
{
    public class ImageComposer : IComposer
    {
        public CompositionMeta Compose(Stream outputStream, Template template, ContentTree contentTree, OutputSettings settings)
        {
            ImageDocumentNode imageDocumentNode = contentTree.Root as ImageDocumentNode;
            ImageContentNode imageContentNode = imageDocumentNode.Find<ImageContentNode>();

            // The bytes are not re-encoded; the configured type only chooses the file extension
            // and media type that are reported.
            switch (imageDocumentNode.ImageSettings.Type)
            {
                case ImageType.Png:
                    outputStream.Write(imageContentNode.RawBytes, 0, imageContentNode.RawBytes.Length);
                    return new CompositionMeta { FileExtension = "png", MediaType = "image/png" };
                case ImageType.Jpeg:
                    outputStream.Write(imageContentNode.RawBytes, 0, imageContentNode.RawBytes.Length);
                    return new CompositionMeta { FileExtension = "jpg", MediaType = "image/jpeg" };
                default:
                    throw new NotSupportedException("Image type not supported");
            }
        }
    }
}
