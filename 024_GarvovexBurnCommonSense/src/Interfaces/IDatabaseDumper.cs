namespace Garvovex.Burn.Common.Sense.Interfaces
{
    public interface IDatabaseDumper
    {
        /// <summary>
        /// Dump the database to the path
        /// </summary>
        bool DumpDatabase(string dumpFilePath);
    }
}
