/*
 * Editor controller that handles every command as a no-op. ExecuteCommand returns an empty update
 * list and a null notification, whatever the command id or parameters.
 */
using System.Collections.Generic;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Windows;
namespace Garvovex.Connectors.WebPackage
{
    public class CustomSelectEditController : DefaultEditorController
    { 
        public override List<PropertyUpdateInfo> ExecuteCommand(string commandId,
            IExecuteCommandParameters parameters,
            out IUserNotificationInfo userNotificationInfo)
        {
            var updatesToMake = new List<PropertyUpdateInfo>();
    
            // Out parameters must be assigned on every path. Null here means nothing to report.
            userNotificationInfo = null;
            return updatesToMake;
        }    
    }
}
