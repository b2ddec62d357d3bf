using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.Factories;
using Unity;
using Sdk = Garvovex.Connectors.SDK.Common;

namespace Garvovex.Connectors.Common.Windows
{
    public interface IEditRequestHandler : Sdk.Windows.IEditRequestHandler
    {
    }

    /// <summary>
    /// Opens the connection and select dialogs (see the new SDK's), with the editor controllers and
    /// the select properties overrider the connector registered under this SDK's interfaces.
    /// </summary>
    public class DefaultEditRequestHandler : Sdk.Windows.DefaultEditRequestHandler, IEditRequestHandler
    {
        /// <summary>
        /// A child container keeps these registrations out of the connector's container while still
        /// seeing its registrations. The new SDK's dialogs resolve the new SDK's interfaces; each
        /// factory answers them with what the connector registered under this SDK's, by the same
        /// names. The factories run only when the dialogs resolve, so what the container holds at
        /// that time is what counts.
        /// </summary>
        public DefaultEditRequestHandler(IUnityContainer container, IConnectionPropertiesFactory connectionPropertiesFactory, IPropertiesEditingAdapter editingAdapter)
            : base(container.CreateChildContainer()
                  .RegisterFactory<Sdk.Windows.IEditorController>("ConnectionEditorController", c => c.Resolve<IEditorController>("ConnectionEditorController"))
                  .RegisterFactory<Sdk.Windows.IEditorController>("SelectEditorController", c => c.Resolve<IEditorController>("SelectEditorController"))
                  .RegisterFactory<Sdk.Windows.ISelectPropertiesOverrider>(c => c.Resolve<ISelectPropertiesOverrider>()),
                  connectionPropertiesFactory, editingAdapter)
        {
        }
    }

    public interface IPropertiesEditingAdapter : Sdk.Windows.IPropertiesEditingAdapter
    {
    }

    public class DefaultPropertiesEditingAdapter : Sdk.Windows.DefaultPropertiesEditingAdapter, IPropertiesEditingAdapter
    {
    }

    public interface IEditorController : Sdk.Windows.IEditorController
    {
    }

    public class DefaultEditorController : Sdk.Windows.DefaultEditorController, IEditorController
    {
    }

    public interface ISelectPropertiesOverrider : Sdk.Windows.ISelectPropertiesOverrider
    {
    }

    public class DefaultSelectPropertiesOverrider : Sdk.Windows.DefaultSelectPropertiesOverrider, ISelectPropertiesOverrider
    {
    }
}

namespace Garvovex.Connectors.Common.Windows.Connection
{
    public interface IConnectionDialogViewModel
    {
    }

    /// <summary>The connection dialog's state (see the new SDK's).</summary>
    public class ConnectionDialogViewModel : Sdk.Windows.Connection.ConnectionDialogViewModel, IConnectionDialogViewModel
    {
        /// <summary>
        /// Only passes through; the base holds all the dialog's state.
        /// </summary>
        public ConnectionDialogViewModel(ConnectionProperties properties, IPropertiesEditingAdapter adapter, IEditorController controller) : base(properties, adapter, controller)
        {
        }
    }
}

namespace Garvovex.Connectors.Common.Windows.Select
{
    public class SelectBuilderDialog : Sdk.Windows.Select.SelectBuilderDialog
    {
    }
}
