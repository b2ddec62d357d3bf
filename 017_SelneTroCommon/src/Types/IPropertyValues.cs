/*
 * Exposes the old and new values as strings, and whether the two differ.
 */
namespace SelneTro.Common.Types
{
    public interface IPropertyValues
    {
        string OldValueAsString { get; }

        string NewValueAsString { get; }

        bool ValuesDiffer { get; }
    }
}
