/*
 * Produces a signature byte array over the given plain bytes.
 */
namespace SelneTro.Common.Security.Cryptography
{
    public interface ILoggingDigester
    {
        byte[] CreateSignature(byte[] plainBytes);
    }
}
