/*
 * Settings shared across products: the install folder, shortcuts, the service start switch and a
 * Fail string.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface ICommonProperties
    {
        string Installdir { get; set; }
        string Fail { get; set; }
        bool DesktopShortcuts { get; set; }
        bool SkipStartServices { get; set; }
    }
}
