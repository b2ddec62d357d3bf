namespace Garvovex.Burn.Common.Entities
{
    /// <summary>
    /// Details of one drive, beside the processor, system and memory details.
    /// </summary>
    public class DiskProperties
    {
    }
}
