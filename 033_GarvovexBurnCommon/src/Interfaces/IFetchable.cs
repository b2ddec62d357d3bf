namespace Garvovex.Burn.Common.Interfaces
{
    /// <summary>
    /// A result that IAsyncFetchHelper fetches in the background and hands out by identifier.
    /// </summary>
    public interface IFetchable
    {
    }
}
