/*
 * Declares one method that takes a single string to print.
 */
namespace Garvovex.Burn.UI.Common.Logic
{
    public interface IPrinterManager
    {
        void Print(string stringToPrint);
    }
}
