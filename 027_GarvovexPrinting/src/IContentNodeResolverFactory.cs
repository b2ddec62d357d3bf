/*
 * Supplies a content resolver for a given connection string.
 */
namespace Garvovex.Printing
{
    public interface IContentNodeResolverFactory
	{
		IContentResolver Get(string connectionString);
	}
}
