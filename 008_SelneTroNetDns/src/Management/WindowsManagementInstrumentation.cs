namespace SelneTro.Net.Management
{
    /// <summary>
    /// Registered by the service containers of 017 and 024; no member of it is called in this tree.
    /// </summary>
    public class WindowsManagementInstrumentation
    {
    }
}
