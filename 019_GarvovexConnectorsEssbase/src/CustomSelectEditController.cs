using Unity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Connectors.Essbase.DataContracts;
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SDK.Common.Utilities;
using Garvovex.Connectors.SDK.Common.Windows;
using Garvovex.Connectors.SDK.Common.Windows.Models;
using Garvovex.Connectors.SDK.Common.Windows.Select;
using Garvovex.Connectors.SDK.Common.Windows.Services;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using XMLA.Core.XMLAService;

namespace Garvovex.Connectors.Essbase
{
    /// <summary>
    /// Editor controller for the select dialog. Each command id returns property updates that the
    /// dialog applies to its controls by id.
    /// </summary>
    public class CustomSelectEditController : DefaultEditorController
    {
        private Garvovex.Connectors.SDK.Common.Services.ISessionData _session;

        public CustomSelectEditController(Garvovex.Connectors.SDK.Common.Services.ISessionData session)
        {
            _session = session;
        }

     
        /// <summary>
        /// This override returns no property updates at all.
        /// </summary>
        protected override SDK.Common.DataContracts.PropertyUpdateInfo EvaluatePropertyChangeCustom(PropertyModel propertyModel, PropertyModel changedPropertyModel = null)
        {
#if DEBUG
            Debugger.Launch();
#endif
            return null;
            
        }

        /// <summary>
        /// Unknown command ids fall through and return the empty changesList, so the dialog gets no
        /// updates rather than an error.
        /// </summary>
        public override List<SDK.Common.DataContracts.PropertyUpdateInfo> ExecuteCommand(string commandId, IExecuteCommandParameters parameters, out SDK.Common.Metadata.IUserNotificationInfo userNotificationInfo)
        {
            List<SDK.Common.DataContracts.PropertyUpdateInfo> changesList = new List<SDK.Common.DataContracts.PropertyUpdateInfo>();
            userNotificationInfo = null;

            // Demo command: it disables every command with this id and fills "myselectlist" with
            // fixed name/value pairs.
            if (commandId == "myselectcommand")
            {
                List<SDK.Common.DataContracts.NameValuePair> list = new List<SDK.Common.DataContracts.NameValuePair>();

                list.Add(new SDK.Common.DataContracts.NameValuePair("Conneticut", "CN"));
                list.Add(new SDK.Common.DataContracts.NameValuePair("Maine", "ME"));
                list.Add(new SDK.Common.DataContracts.NameValuePair("Massachusetts", "MA"));
                list.Add(new SDK.Common.DataContracts.NameValuePair("New Hampshire", "NH"));
                list.Add(new SDK.Common.DataContracts.NameValuePair("Rhode Island", "RI"));
                list.Add(new SDK.Common.DataContracts.NameValuePair("Vermont", "VT"));

                // Attribute example, this will update all commands with id "myselectcommand" with isEnabled
                SDK.Common.DataContracts.PropertyUpdateInfo attributeUpdate = SDK.Common.DataContracts.PropertyUpdateInfoFactory.CreateBooleanAttributeUpdate(
                        "myselectcommand",
                        "isEnabled",
                        false);

                changesList.Add(attributeUpdate);

                // Value example - this is updating a Select List with an id "myselectlist" with the list above.
                SDK.Common.DataContracts.PropertyUpdateInfo valueUpdate = SDK.Common.DataContracts.PropertyUpdateInfoFactory.CreateSelectListUpdate(
                    "myselectlist",
                    list,
                    null);

                changesList.Add(valueUpdate);
            }
            else if (commandId == "get_applications")
            {
                // The list from GetDatabases fills the "applications" control, so the variable
                // names follow the control ids, not the method names.
                var applications = EssbaseMetadataUtils.GetDatabases(parameters.Properties);

                SDK.Common.DataContracts.PropertyUpdateInfo applicationsSelectbox = Garvovex.Connectors.SDK.Common.DataContracts.PropertyUpdateInfoFactory.CreateSelectListUpdate(
                    "applications",
                    applications.Select(s => new SDK.Common.DataContracts.NameValuePair(s)).ToList());

                return new List<SDK.Common.DataContracts.PropertyUpdateInfo> { applicationsSelectbox };
            }
            else if (commandId == "get_databases")
            {
                // This cast throws InvalidCastException if the dialog sends parameters of another
                // type. The same holds for every cast to SelectDialogCommandParameters below.
                var selectScript = ((SelectDialogCommandParameters)parameters).SelectScript;
          
                // The select script is passed through as the filter for GetOwners, and the result
                // fills the "databases" control.
                var applications = EssbaseMetadataUtils.GetOwners(parameters.Properties, selectScript);

                SDK.Common.DataContracts.PropertyUpdateInfo applicationsSelectbox = Garvovex.Connectors.SDK.Common.DataContracts.PropertyUpdateInfoFactory.CreateSelectListUpdate(
                    "databases",
                    applications.Select(s => new SDK.Common.DataContracts.NameValuePair(s)).ToList());

                return new List<SDK.Common.DataContracts.PropertyUpdateInfo> { applicationsSelectbox };
            }
            else if (commandId == "get_dimensions_and_measures")
            {
                // The select script must be a JSON object. A missing or null parentLevel makes the
                // int cast throw, while the missing string fields become null.
                dynamic selectedFilter = JObject.Parse(((SelectDialogCommandParameters)parameters).SelectScript);
                string app = (string)selectedFilter.app;
                string db = (string)selectedFilter.db;
                string dimensionName = (string)selectedFilter.dimensionName;
                string parentMemberName = (string)selectedFilter.parentMemberName;
                int parentLevel = (int)selectedFilter.parentLevel;

                // Loads one level of members under parentMemberName in the given dimension, for
                // lazy expansion of the member tree.
                MembersList resultList = EssbaseMetadataUtils.GetMembers(
                    parameters.Properties,
                    app,
                    db,
                    dimensionName,
                    parentLevel,
                    parentMemberName);

                // The members go back as a JSON string value on "dimensions", not as a select
                // list, so the dialog has to parse it.
                SDK.Common.DataContracts.PropertyUpdateInfo dimensionsPropertyUpdate = SDK.Common.DataContracts.PropertyUpdateInfoFactory.CreateValueUpdate("dimensions", null, JsonConvert.SerializeObject(resultList.Items));
                return new List<SDK.Common.DataContracts.PropertyUpdateInfo> { dimensionsPropertyUpdate };
            }
            else if (commandId == "get_members_bulk")
            {
                dynamic selectedFilter = JObject.Parse(((SelectDialogCommandParameters)parameters).SelectScript);
                string app = (string)selectedFilter.app;
                string db = (string)selectedFilter.db;
                // pathsToLoad must be a JSON array of string arrays, each one a member path. If it
                // is missing, the call on a null value throws at runtime.
                List<string[]> pathsList = selectedFilter.pathsToLoad.ToObject<List<string[]>>(); 
                
                MembersList resultList = EssbaseMetadataUtils.GetMembersBulk(
                    parameters.Properties,
                    app,
                    db,
                    pathsList);

                SDK.Common.DataContracts.PropertyUpdateInfo dimensionsPropertyUpdate = SDK.Common.DataContracts.PropertyUpdateInfoFactory.CreateValueUpdate("dimensions", null, JsonConvert.SerializeObject(resultList.Items));
                return new List<SDK.Common.DataContracts.PropertyUpdateInfo> { dimensionsPropertyUpdate };
            }
            else if (commandId == "get_preview_data")
            {
                // Every connection property is trimmed, so stray whitespace typed in the
                // connection form does not reach the server.
                var xmlaService = new XMLAService(
                parameters.Properties.GetConnectionProperty("xmlaServerAddress").Value.Trim(),
                parameters.Properties.GetConnectionProperty("xmlaServerPort").Value.Trim(),
                parameters.Properties.GetConnectionProperty("essbaseUser").Value.Trim(),
                parameters.Properties.GetConnectionProperty("essbasePassword").Value.Trim(),
                parameters.Properties.GetConnectionProperty("ssl").Value.Trim());

                var dataSource = parameters.Properties.GetConnectionProperty("dataSource").Value.Trim();
                // Trailing semicolons are stripped because the statement is sent as a single MDX
                // command. For example, " SELECT ... ;; " becomes "SELECT ...".
                var mdx = ((SelectDialogCommandParameters)parameters).SelectScript.Trim().Trim(';');
                // Each whitespace character, including newlines and tabs, becomes one space. Runs
                // are not collapsed, so "a\r\nb" becomes "a  b".
                mdx = Regex.Replace(mdx, "\\s", " ");
                XMLA.Core.ResponseModel.ResultData resultData = null;

                try 
                {
                    // The 50 and 100 limits cap the preview size, which keeps large cubes fast to
                    // show in the dialog.
                    resultData = xmlaService.PreviewExecute(dataSource, mdx, 50, 100);
                }
                catch(XMLARequestProcessingException requestEx)
                {
                    // A missing message or the literal text "null" carries nothing useful, so a
                    // localized generic error is shown instead.
                    if (requestEx.InnerException == null && (string.IsNullOrEmpty(requestEx.Message) || requestEx.Message == "null"))
                    {
                        throw new Exception(Properties.LocalizableResourcesUI.EssbasePreviewUnknownError);
                    }
                    else
                    {
                        throw new Exception(String.Format(Properties.LocalizableResourcesUI.Error_message__The_error_received_from_Essbase_server_, requestEx.Message));
                    }
                }
                             
              
                // Duplicate column captions are renamed in place with a numbered suffix built from
                // the " ({})" pattern, starting at 1. Column captions must be unique before the
                // preview is serialized.
                SDK.Common.Utilities.Unique.MakeUniqueNames(resultData.Columns,
                    (f) => f.Caption,
                    (info, s) => { info.Caption = s; },
                    " ({})", 1);

                SDK.Common.DataContracts.PropertyUpdateInfo previewUpdate = SDK.Common.DataContracts.PropertyUpdateInfoFactory.CreateValueUpdate("value", null, JsonConvert.SerializeObject(resultData));
                return new List<SDK.Common.DataContracts.PropertyUpdateInfo> { previewUpdate };
            }

            return changesList;
        }
    }
}
