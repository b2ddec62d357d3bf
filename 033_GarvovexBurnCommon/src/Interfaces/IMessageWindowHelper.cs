/*
 * Shows a dialog built from a title string and a message string.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IMessageWindowHelper
    {
        void ShowDialog(string title, string message);
    }
}
