using System.Collections.Generic;
using System.Linq;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Windows.Models;

namespace Garvovex.Connectors.SDK.Common.Windows
{
    /// <summary>
    /// The connection an editor command runs against.
    /// </summary>
    public interface IExecuteCommandParameters
    {
        IConnectionProperties Properties { get; }
    }

    public class ExecuteCommandParameters : IExecuteCommandParameters
    {
        public ExecuteCommandParameters(IConnectionProperties properties)
        {
            Properties = properties;
        }

        public IConnectionProperties Properties { get; private set; }
    }

    /// <summary>Serves the commands and property changes of one editor dialog.</summary>
    public interface IEditorController
    {
        List<PropertyUpdateInfo> ExecuteCommand(string commandId, IExecuteCommandParameters parameters, out IUserNotificationInfo userNotificationInfo);
        PropertyUpdateInfo EvaluatePropertyChange(PropertyModel propertyModel, PropertyModel changedPropertyModel = null);
    }

    /// <summary>Knows no commands and changes nothing; connectors override what they need.</summary>
    public class DefaultEditorController : IEditorController
    {
        /// <summary>The models of all the dialog's properties, which a change may read and set.</summary>
        protected List<PropertyModel> propertyModels = new List<PropertyModel>();

        /// <summary>
        /// Takes a copy, so later changes to the passed sequence are not seen.
        /// </summary>
        public void SetPropertyModels(IEnumerable<PropertyModel> models)
        {
            propertyModels = models.ToList();
        }

        public virtual List<PropertyUpdateInfo> ExecuteCommand(string commandId, IExecuteCommandParameters parameters, out IUserNotificationInfo userNotificationInfo)
        {
            // No notification and an empty list mean the command changed nothing.
            userNotificationInfo = null;
            return new List<PropertyUpdateInfo>();
        }

        /// <summary>
        /// Not virtual: connectors change behaviour through EvaluatePropertyChangeCustom.
        /// </summary>
        public PropertyUpdateInfo EvaluatePropertyChange(PropertyModel propertyModel, PropertyModel changedPropertyModel = null)
        {
            return EvaluatePropertyChangeCustom(propertyModel, changedPropertyModel);
        }

        protected virtual PropertyUpdateInfo EvaluatePropertyChangeCustom(PropertyModel propertyModel, PropertyModel changedPropertyModel = null)
        {
            // Null means no update for the property.
            return null;
        }
    }

    /// <summary>Turns connection properties into dialog models and back.</summary>
    public interface IPropertiesEditingAdapter
    {
        List<PropertyModel> CreateModels(ConnectionProperties properties);
        void ApplyModels(IEnumerable<PropertyModel> models, ConnectionProperties properties);
    }

    /// <summary>
    /// Maps each connection property to one model and back by name.
    /// </summary>
    public class DefaultPropertiesEditingAdapter : IPropertiesEditingAdapter
    {
        public List<PropertyModel> CreateModels(ConnectionProperties properties)
        {
            // Label falls back to Name when it is null.
            return properties.PropertiesList.Select(p => new PropertyModel { Name = p.Name, Label = p.Label ?? p.Name, InputType = p.InputType, Value = p.Value }).ToList();
        }

        public void ApplyModels(IEnumerable<PropertyModel> models, ConnectionProperties properties)
        {
            // Every model is written back by Name, changed or not.
            foreach (var model in models) properties.SetValue(model.Name, model.Value);
        }
    }

    /// <summary>Lets a connector change the properties the select dialog shows.</summary>
    public interface ISelectPropertiesOverrider
    {
        /// <summary>
        /// The default returns the same list unchanged.
        /// </summary>
        List<PropertyModel> Override(List<PropertyModel> selectProperties);

        /// <summary>Changes the select properties a connection offers, in place (getSelectInfo).</summary>
        void Override(List<Property> selectProperties, IConnectionProperties connectionProperties);
    }

    public class DefaultSelectPropertiesOverrider : ISelectPropertiesOverrider
    {
        public List<PropertyModel> Override(List<PropertyModel> selectProperties)
        {
            return selectProperties;
        }

        public void Override(List<Property> selectProperties, IConnectionProperties connectionProperties)
        {
        }
    }
}
