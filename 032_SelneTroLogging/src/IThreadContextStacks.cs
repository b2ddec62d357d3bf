/*
 * Indexes context stacks by string key.
 */
namespace SelneTro.Logging
{
    public interface IThreadContextStacks
    {
        IThreadContextStack this[string key] { get; }
    }
}
