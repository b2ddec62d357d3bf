using System.Collections.ObjectModel;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Windows.Models;

namespace Garvovex.Connectors.SDK.Common.Windows.Connection
{
    /// <summary>What a connector registers as its connection dialog's view model.</summary>
    public interface IConnectionDialogViewModel
    {
    }

    /// <summary>The connection dialog's state: one model per connection property.</summary>
    public class ConnectionDialogViewModel : IConnectionDialogViewModel
    {
        private readonly ConnectionProperties properties;
        private readonly IPropertiesEditingAdapter adapter;

        public ConnectionDialogViewModel(ConnectionProperties properties, IPropertiesEditingAdapter adapter, IEditorController controller)
        {
            this.properties = properties;
            this.adapter = adapter;
            Controller = controller;
            Properties = new ObservableCollection<PropertyModel>(adapter.CreateModels(properties));
        }

        public IEditorController Controller { get; private set; }
        public ObservableCollection<PropertyModel> Properties { get; private set; }

        /// <summary>Writes the edited values back and returns the properties.</summary>
        public ConnectionProperties Apply()
        {
            adapter.ApplyModels(Properties, properties);
            return properties;
        }
    }
}
