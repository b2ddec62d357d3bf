/*
 * Supplies a content navigator for a given connection string.
 */
namespace Garvovex.Printing
{
	public interface IContentNavigatorFactory
	{
		IContentNavigator Get(string connectionString);
	}
}
