/*
 * Gives IGlobalContext access to the global properties. The wrapper is static, so every instance
 * returns the same GlobalContextPropertiesWrapper object.
 */
namespace SelneTro.Logging.Wrappers
{
    public class GlobalContextWrapper : IGlobalContext
    {
        #region Fields

        private static readonly GlobalContextPropertiesWrapper _globalContextPropertiesWrapper = new GlobalContextPropertiesWrapper();

        #endregion

        #region Properties

        public IGlobalContextProperties Properties
        {
            get { return _globalContextPropertiesWrapper; }
        }

        #endregion
    }
}
