using System;
using System.Linq;
using System.Windows;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Windows.Connection;
using Garvovex.Connectors.SDK.Common.Windows.Select;
using Garvovex.Connectors.SDK.Common.Windows.Services;
using GarvovexView.Qvx.QvxLibrary;
using Unity;

namespace Garvovex.Connectors.SDK.Common.Windows
{
    public interface IEditRequestHandler
    {
        QvxReply HandleEditRequest(QvxRequest request);
    }

    /// <summary>
    /// QvxEditConnect (parameter 0 the connection string) opens the connection dialog and replies
    /// with the new connection string; QvxEditSelect (0 the connection string, 1 the script) opens
    /// the select dialog and replies with the script in output value 0.
    /// </summary>
    public class DefaultEditRequestHandler : IEditRequestHandler
    {
        private readonly IUnityContainer container;
        private readonly Autofac.IContainer autofacContainer;
        private readonly IConnectionPropertiesFactory connectionPropertiesFactory;
        private readonly IPropertiesEditingAdapter editingAdapter;

        /// <summary>
        /// Tells Unity which of the two constructors to use.
        /// </summary>
        [InjectionConstructor]
        public DefaultEditRequestHandler(IUnityContainer container, IConnectionPropertiesFactory connectionPropertiesFactory, IPropertiesEditingAdapter editingAdapter)
        {
            this.container = container;
            this.connectionPropertiesFactory = connectionPropertiesFactory;
            this.editingAdapter = editingAdapter;
        }

        /// <summary>
        /// With this constructor the Unity container stays null, so Resolve always goes through
        /// Autofac.
        /// </summary>
        public DefaultEditRequestHandler(Autofac.IContainer container, IConnectionPropertiesFactory connectionPropertiesFactory, IPropertiesEditingAdapter editingAdapter)
        {
            autofacContainer = container;
            this.connectionPropertiesFactory = connectionPropertiesFactory;
            this.editingAdapter = editingAdapter;
        }

        /// <summary>The registration of T under the name (the default one when name is null), from whichever container was handed in.</summary>
        private T Resolve<T>(string name = null)
        {
            // Only one of the two containers is ever set.
            if (autofacContainer != null)
            {
                return name == null ? Autofac.ResolutionExtensions.Resolve<T>(autofacContainer) : Autofac.ResolutionExtensions.ResolveKeyed<T>(autofacContainer, name);
            }
            return name == null ? container.Resolve<T>() : container.Resolve<T>(name);
        }

        public QvxReply HandleEditRequest(QvxRequest request)
        {
            // Parameter 0 is the connection string; with no parameters the factory gets null.
            var properties = connectionPropertiesFactory.CreateFromConnectionString(request.Parameters.FirstOrDefault(), request.UserId);
            QvxReply reply = null;
            // WPF windows need an STA thread. The dialog runs on a new one and this call blocks
            // until the dialog closes.
            RunOnStaThread(() =>
            {
                // Every command other than QvxEditConnect opens the select dialog.
                if (request.Command == QvxCommand.QvxEditConnect)
                {
                    var controller = Resolve<IEditorController>("ConnectionEditorController");
                    var viewModel = new ConnectionDialogViewModel(properties, editingAdapter, controller);
                    var dialog = new EditConnectionDialog(viewModel);
                    reply = dialog.ShowDialog() == true
                        ? new QvxReply { SetConnectionString = viewModel.Apply().ToSourceConnectionString() }
                        : new QvxReply(QvxResult.QvxError, null, "Cancelled");
                }
                else
                {
                    // The Window registered under this name must be a SelectBuilderDialog, or the
                    // cast throws.
                    var dialog = (SelectBuilderDialog)Resolve<Window>("SelectBuilderDialog");
                    dialog.Controller = Resolve<IEditorController>("SelectEditorController");
                    dialog.Properties = properties;
                    dialog.SelectProperties = Resolve<ISelectPropertiesOverrider>().Override(editingAdapter.CreateModels(properties));
                    // Without parameter 1 the dialog starts with an empty script.
                    dialog.Script = request.Parameters.Length > 1 ? request.Parameters[1] : string.Empty;
                    reply = dialog.ShowDialog() == true
                        ? new QvxReply(QvxResult.QvxOK, new[] { dialog.Script }, null)
                        : new QvxReply(QvxResult.QvxError, null, "Cancelled");
                }
            });
            return reply;
        }

        /// <summary>
        /// Runs the action on a fresh STA thread and waits. An exception from the action is
        /// rethrown on the calling thread.
        /// </summary>
        private static void RunOnStaThread(Action action)
        {
            Exception error = null;
            var thread = new System.Threading.Thread(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) throw error;
        }
    }

    /// <summary>For connectors without dialogs: every edit request is refused.</summary>
    public class UnsupportedEditRequestHandler : IEditRequestHandler
    {
        public QvxReply HandleEditRequest(QvxRequest request)
        {
            // Answers every edit command with QVX_UNSUPPORTED_COMMAND.
            return new QvxReply(QvxResult.QVX_UNSUPPORTED_COMMAND, null, "This connector has no edit dialogs.");
        }
    }
}
