/*
 * Filter contract for loading the local configuration XML, redeclaring IFilter.Process with new
 * and the same signature.
 */
using System.Diagnostics.CodeAnalysis;
namespace SelneTro.Logging.Configuration.Filters
{
    public interface ILocalConfigurationReader : IFilter
    {
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        new void Process(LogConfiguration data);
    }
}
