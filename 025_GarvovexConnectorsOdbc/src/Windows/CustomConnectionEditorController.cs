/*
 * Runs connector-defined commands from the connection editor through a CustomExecuteCommand
 * resolved from the Autofac container. The command gets the command id, the fixed action "connect"
 * and the connection properties as JSON, with empty connection string and user values and no
 * engine context. A successful result supplies the property updates to apply, and for "signin" its
 * redirect URL is also opened through Process.Start. A failed result supplies the message for a
 * "Confirmation Code" notification and no updates.
 */
using Autofac;
using Garvovex.Connectors.SDK.Common.JSON;
using System.Collections.Generic;
using System.Diagnostics;
using Garvovex.Connectors.Odbc.DataContracts;
using Garvovex.Connectors.Odbc.JSON.Commands;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Windows;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.Odbc.Windows
{
    public class CustomConnectionEditorController : DefaultEditorController
    {
        private readonly IContainer container;

        public CustomConnectionEditorController(IContainer container)
        {
            this.container = container;
        }
        public override List<PropertyUpdateInfo> ExecuteCommand(string commandId, IExecuteCommandParameters parameters, out IUserNotificationInfo userNotificationInfo)
        {
            userNotificationInfo = null;
            var updateInfos = new List<PropertyUpdateInfo>();
            var odbcProperties = parameters.Properties as OdbcConnectionProperties;
            var command = container.Resolve<CustomExecuteCommand>();
            var connectionString = string.Empty;
            var userId = string.Empty;
            var credentialsConnectionString = string.Empty;
            var getCmdParams = new[] {commandId, "connect", JsonUtils.ToJson(parameters.Properties) };
            var cmdContext = new CommandContext(null, EngineCallContext.UnavailableEngineCallContext);
            var cmdParams = new CustomExecuteCommandParametersFactory().Create(connectionString, userId, credentialsConnectionString, getCmdParams);
            var resultValue = command.Execute(cmdContext, cmdParams);
            // The result is cast to CustomExecuteCommand.Response before Success is checked, so
            // the command must return that type even when it fails, or an InvalidCastException is
            // thrown here.
            var redirectUrlValue = ((CustomExecuteCommand.Response)resultValue).RedirectURL;

            userNotificationInfo = null;
            if (resultValue.Success)
            {
                if (commandId == "signin")
                {
                    Process.Start(redirectUrlValue);
                }
                updateInfos = ((CustomExecuteCommand.Response)resultValue).UpdateInfoList;
            }
            else
            {
                userNotificationInfo = new UserNotificationInfo("Confirmation Code", ((Info)resultValue).Message);
            }
            return updateInfos;
        }
    }
}
