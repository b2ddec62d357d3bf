using System.Windows;
using Unity;

namespace Garvovex.Connectors.SDK.Common.Windows.Services
{
    /// <summary>Creates the dialog a connector registered as a Window under the given name.</summary>
    public class WindowFactory
    {
        private readonly IUnityContainer container;

        public WindowFactory(IUnityContainer container)
        {
            this.container = container;
        }

        public Window Create(string name)
        {
            return container.Resolve<Window>(name);
        }
    }
}
