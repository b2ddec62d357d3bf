/*
 * The contract for any wrapper that exposes the connection it came from.
 */
namespace Garvovex.Printing.Sense.Connection
{
    interface IConnectionObject
    {
        Connection Connection { get; }
    }
}
