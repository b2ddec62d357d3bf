/*
 * Handles the "loadDataSources" command for the connection editor. It first tests the connection,
 * then asks the XMLA service for its data sources. It returns a select-list update for
 * "dataSource", plus a value update that picks the first entry when there is one. Any exception
 * becomes a user notification, and every other command id gets an empty update list.
 */
using Microsoft.CSharp.RuntimeBinder;
using Garvovex.Connectors.Essbase.DataContracts;
using Garvovex.Connectors.Essbase.Services;
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Windows;
using Garvovex.Connectors.SDK.Common.Windows.Models;
using System;
using System.Collections.Generic;
using XMLA.Core.XMLAService;

namespace Garvovex.Connectors.Essbase
{
    public class CustomConnectionEditController : DefaultEditorController
    {
        public override List<SDK.Common.DataContracts.PropertyUpdateInfo> ExecuteCommand(string commandId, IExecuteCommandParameters parameters, out SDK.Common.Metadata.IUserNotificationInfo userNotificationInfo)
        {
            List<SDK.Common.DataContracts.PropertyUpdateInfo> changesList = new List<SDK.Common.DataContracts.PropertyUpdateInfo>();
            userNotificationInfo = null;

            if (commandId == "loadDataSources")
            {
                try
                {
                    // Test the connection before perfoming any actions.
                    string connResult = new EssbaseTestConnectionService().TestForGettingDataSources(parameters.Properties);
                    // A non-null result is the failure text from the test. Throwing it sends that
                    // text to the catch below, so no XMLA request is made on a connection that
                    // failed.
                    if (connResult != null)
                    {
                        throw new Exception(connResult);
                    }

                    List<SDK.Common.DataContracts.NameValuePair> dsList = new List<SDK.Common.DataContracts.NameValuePair>();

                    // Each connection value is trimmed first, so spaces typed into the form are
                    // not part of the address, port or credentials.
                    var xmlaService = new XMLAService(
                        parameters.Properties.GetConnectionProperty("xmlaServerAddress").Value.Trim(),
                        parameters.Properties.GetConnectionProperty("xmlaServerPort").Value.Trim(),
                        parameters.Properties.GetConnectionProperty("essbaseUser").Value.Trim(),
                        parameters.Properties.GetConnectionProperty("essbasePassword").Value.Trim(),
                        parameters.Properties.GetConnectionProperty("ssl").Value.Trim());

                    var dataSources = xmlaService.GetDataSources();
                    // Each data source's DataSourceInfo serves as both the shown name and the
                    // stored value.
                    dataSources.ForEach(ds => dsList.Add(new SDK.Common.DataContracts.NameValuePair(ds.DataSourceInfo, ds.DataSourceInfo)));

                    SDK.Common.DataContracts.PropertyUpdateInfo dsSelectbox = SDK.Common.DataContracts.PropertyUpdateInfoFactory.CreateSelectListUpdate(
                  "dataSource",
                  dsList);

                    List<SDK.Common.DataContracts.PropertyUpdateInfo> res = new List<SDK.Common.DataContracts.PropertyUpdateInfo> { dsSelectbox };

                    // An empty list is still sent, but no value is chosen. With, say, three data
                    // sources, the first becomes the selected value.
                    if (dsList.Count > 0)
                    {
                        SDK.Common.DataContracts.PropertyUpdateInfo dsValue = SDK.Common.DataContracts.PropertyUpdateInfoFactory.CreateValueUpdate(
                       "dataSource",
                       dsList[0].Value);
                        res.Add(dsValue);
                    }

                    return res;
                }

                catch (Exception ex)
                {
                    // Only the exception message reaches the user, and control falls through to
                    // return the empty changesList.
                    userNotificationInfo = new Garvovex.Connectors.SDK.Common.DataContracts.UserNotificationInfo("Error getting data sources.", ex.Message);
                }
            }
            
            return changesList;
        }
    }
}
