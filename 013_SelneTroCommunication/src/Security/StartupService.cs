/*
 * Service role values; ICertSetup holds a settable StartupService of this type.
 */
namespace SelneTro.Communication.Security
{
    public enum StartupService
    {
        OtherService,
        CentralQrs,
        RimQrs
    }
}
