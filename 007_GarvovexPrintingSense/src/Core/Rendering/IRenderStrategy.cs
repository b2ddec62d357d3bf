/*
 * Contract for a rendering approach that acts on a RenderingContext and returns a boolean outcome.
 */
namespace Garvovex.Printing.Sense.Core.Rendering
{
    public interface IRenderStrategy
    {
        bool Render(RenderingContext ctx);
    }
}
