/*
 * Distinguishes the Content-Type header from the Accept header.
 */
namespace SelneTro.Common.Exceptions
{
    public enum ContentTypeHeader
    {
        ContentType,
        Accept
    }
}
