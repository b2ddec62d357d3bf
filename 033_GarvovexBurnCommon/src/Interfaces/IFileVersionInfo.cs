/*
 * Carries a file's version and description as settable strings.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IFileVersionInfo
    {
        string FileVersion { get; set; }
        string FileDescription { get; set; }
    }
}
