/*
 * Reads and sets single cookies by name, and counts entries sharing a name.
 */
namespace SelneTro.Communication.Communication.Header
{
    public interface IHttpRequestCookies
    {
        string this[string key] { get; set; }

        int CountNumberOfCookies(string key);
    }
}
