namespace SelneTro.JsonRpc
{
    /// <summary>
    /// A location on the cloud services edition; the engine client adds its app members.
    /// </summary>
    public interface IQcsLocation : ILocation
    {
    }
}
