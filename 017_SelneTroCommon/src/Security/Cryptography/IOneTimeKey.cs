namespace SelneTro.Common.Security.Cryptography
{
    /// <summary>
    /// A crypto key derived from a password.
    /// </summary>
    public interface IOneTimeKey : ICryptoKey
    {
    }
}
