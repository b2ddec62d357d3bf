/*
 * Appends an entry to a log, with extra values passed through a params array.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface ILogger
    {
        void AppendToLog(string entry, params object[] parameters);
    }
}
