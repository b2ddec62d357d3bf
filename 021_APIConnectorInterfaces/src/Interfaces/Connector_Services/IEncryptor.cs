namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    /// <summary>
    /// Encrypts and decrypts settings and parameter values.
    /// </summary>
    public interface IEncryptor : IEncrypt, IDecrypt
    {
    }
}
