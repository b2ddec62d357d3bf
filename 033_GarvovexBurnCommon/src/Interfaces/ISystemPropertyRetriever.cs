using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Interfaces
{
    /// <summary>
    /// Retrieves processor, computer system and memory properties, and disk properties for a named
    /// drive.
    /// </summary>
    public interface ISystemPropertyRetriever
    {
        ProcessorProperties    GetProcessorProperties();
        ComputerSystemProperties GetSystemProperties();
        MemoryProperties       GetMemoryProperties();
        DiskProperties         GetDiskProperties(string drive);
    }
}
