/*
 * Contract with one initialization method taking optional settings text, null by default.
 */
namespace SelneTro.Common.InfoCollection
{
    public interface IInfoCollectorManager
    {
        void Init(string settingsFromPrompt = null);
    }
}
