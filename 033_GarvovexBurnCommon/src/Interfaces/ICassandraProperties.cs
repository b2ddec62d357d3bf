/*
 * Contract exposing a readable and writable boolean flag and string path.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface ICassandraProperties
    {
        bool SkipCassandra { get; set; }
        string CassandraDataRootPath { get; set; }
    }
}
