/*
 * Collects named property values and renders them as JSON, with a separate display form.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IDataCollector
    {
        void   RegisterPropertyValue(string propertyName, string propertyValue, bool forceAdd = false);
        string GetAsJsonString();
        string GetAsJsonStringForDisplay();
    }
}
