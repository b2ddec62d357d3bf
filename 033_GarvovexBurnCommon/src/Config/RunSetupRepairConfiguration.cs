/*
 * Repair option; SkipStartServices is false unless a caller sets it.
 */
namespace Garvovex.Burn.Common.Config
{
    public class RunSetupRepairConfiguration
    {
        public bool SkipStartServices { get; set; }
    }
}
