namespace SelneTro.Common.Communication.REST.Server
{
    /// <summary>
    /// Capabilities every call context has, whatever its header says. This tree names none.
    /// </summary>
    public static class CapabilityUtil
    {
        public static readonly string[] PermanentCapabilities = new string[0];
    }
}
