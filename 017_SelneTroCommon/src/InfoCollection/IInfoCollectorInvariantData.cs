/*
 * Contract holding host name, build version and server OS as settable strings.
 */
namespace SelneTro.Common.InfoCollection
{
    public interface IInfoCollectorInvariantData
    {
        string HostName { get; set; }
        string BuildVersion { get; set; }
        string ServerOs { get; set; }
    }
}
