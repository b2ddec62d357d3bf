namespace SelneTro.Communication.Communication.Proxy
{
    /// <summary>
    /// Garvovex is the only header type.
    /// </summary>
    public enum ProxyHeaderType
    {
        Garvovex
    }
}
