/*
 * Declares one method that takes a starting path and returns a string.
 */
namespace Garvovex.Burn.UI.Common.Logic
{
    public interface IFolderBrowseManager
    {
        string Browse(string initPath);
    }
}
