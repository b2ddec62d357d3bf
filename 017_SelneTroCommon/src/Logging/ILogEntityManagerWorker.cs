/*
 * Copies any number of new log files, passed as a params array, to an archive.
 */
namespace SelneTro.Common.Logging
{
    public interface ILogEntityManagerWorker
    {
        void CopyToArchive(params string[] newLogFiles);
    }
}
