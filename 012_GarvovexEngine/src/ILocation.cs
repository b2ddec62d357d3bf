namespace Garvovex.Engine
{
    /// <summary>
    /// Where the engine is and how to log in to it.
    /// </summary>
    public interface ILocation : SelneTro.JsonRpc.ILocation
    {
    }
}
