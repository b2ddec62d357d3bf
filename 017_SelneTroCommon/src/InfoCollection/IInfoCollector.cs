/*
 * Contract for reporting info points under a namespace, plus an enabled check.
 */
namespace SelneTro.Common.InfoCollection
{
    public interface IInfoCollector
    {
        void CollectInfo(string infoPointNameSpace, params Infopoint[] infoPoints);

        bool IsEnabled();
    }
}
