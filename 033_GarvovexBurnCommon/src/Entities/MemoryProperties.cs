/*
 * Holds memory clock speed, capacity and modules as strings, with identifier names kept for the
 * first two.
 */
namespace Garvovex.Burn.Common.Entities
{
    public class MemoryProperties
    {
        public const string MEMORY_CLOCK_SPEED_IDENTIFIER = "ConfiguredClockSpeed";        
        public const string MEMORY_CAPACITY_IDENTIFIER = "Capacity";

        public string MemoryClockSpeed { set; get; }
        public string MemoryCapacity { set; get; }
        public string MemoryModules { set; get; }
    }
}
