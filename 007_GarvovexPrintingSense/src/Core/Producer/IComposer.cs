/*
 * Composes a template into an output stream with the given settings and returns composition
 * metadata.
 */
using System.IO;
using Garvovex.Printing.Sense.Core.Trees.Template;

namespace Garvovex.Printing.Sense.Core.Producer
{
    public interface IComposer
    {
        CompositionMeta Compose(Stream outputStream, Template template, OutputSettings settings);
    }
}
