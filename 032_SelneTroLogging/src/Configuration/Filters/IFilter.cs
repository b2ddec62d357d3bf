/*
 * A processing step that reads and updates a LogConfiguration in place.
 */
namespace SelneTro.Logging.Configuration.Filters
{
    public interface IFilter
    {
        void Process(LogConfiguration data);
    }
}
