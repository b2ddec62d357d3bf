/*
 * Gives a content node resolver for a given connection string.
 */
namespace Garvovex.Printing.Sense.Core
{
    public interface IContentNodeResolverFactory
    {
        IContentNodeResolver Get(string connectionString);
    }
}
