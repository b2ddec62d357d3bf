/*
 * Adds two integers and returns their sum, which wraps on overflow in the default unchecked
 * context.
 */
namespace Garvovex.Burn.App.Common
{
    public class TestBundleManager
    {
        public int AddNumbers(int i, int j)
        {
            return i + j;
        }
    }
}
