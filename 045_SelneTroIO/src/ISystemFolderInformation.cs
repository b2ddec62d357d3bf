namespace SelneTro.IO
{
    /// <summary>
    /// Where the services keep their data, configuration and logs.
    /// </summary>
    public interface ISystemFolderInformation
    {
        string GetSystemRootFolder();

        string GetLogFolder();

        string GetPrintingServiceFolder();
    }
}
