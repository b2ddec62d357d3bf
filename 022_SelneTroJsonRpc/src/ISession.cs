namespace SelneTro.JsonRpc
{
    /// <summary>
    /// The app a connection opens and the token that tells sessions apart.
    /// </summary>
    public interface ISession
    {
        string ApplicationPath { get; set; }
        string SessionToken { get; set; }
    }
}
