/*
 * Plain value holder for a button's visibility, enabled state and name.
 */
namespace Bootstrapper.Application.Common
{
    public struct ButtonProperties
    {
        public bool Visible;
        public bool Enabled;
        public string Name;
    }
}
