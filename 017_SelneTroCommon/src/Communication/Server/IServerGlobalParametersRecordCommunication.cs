/*
 * Settings for recording communication: an enabled switch, file path, file name template and a
 * per-category file path resolver.
 */
namespace SelneTro.Common.Communication.Server
{
    public interface IServerGlobalParametersRecordCommunication
    {
        bool Enabled { get; set; }
        string FilePath { get; set; }
        string FileNameTemplate { get; set; }

        string GetFilePathName(string category);
    }
}
