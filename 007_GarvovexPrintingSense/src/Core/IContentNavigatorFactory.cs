/*
 * A factory delegate that creates a content navigator from a connection string.
 */
namespace Garvovex.Printing.Sense.Core
{
    public delegate IContentNavigator IContentNavigatorFactory(string connectionString);
}
