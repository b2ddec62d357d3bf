namespace Garvovex.Engine
{
    /// <summary>
    /// Where the engine is and how to log in to it.
    /// </summary>
    public interface ILocation : SelneTro.JsonRpc.ILocation
    {
        /// <summary>
        /// Connects directly to a personal edition engine, waiting until that is set up.
        /// </summary>
        void AsDirectConnectionToPersonalEdition();
    }
}
