/*
 * Answers the engine's metadata queries for the web package by delegating to
 * WebPackageMetadataUtils. Those utilities return empty container, owner and hierarchy lists and
 * read tables and fields from generated metadata files. GetItemsByProperty is the one call that
 * reaches a live connector: it asks the injected factory for a connector wrapper for the
 * connection's source type, then runs a command on it to fetch selectable values. The injected
 * logger records the progress and errors of that command.
 */
using System;
using System.Collections.Generic;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.WebPackage.DataContracts;
using Garvovex.Connectors.WebPackage.QWC;
using GarvovexView.Qvx.QvxLibrary;
using LogLevel = APIConnectorInterfaces.eLogLevel;

namespace Garvovex.Connectors.WebPackage.Services
{
	public class WebPackageMetadataService : ISourceMetadataService
	{
		#region Fields

		private readonly IQwcLogger _logger;
		private readonly IQwcConnectorFactory _qwc;

		#endregion

		#region Constructors

		public WebPackageMetadataService(IQwcLogger logger, IQwcConnectorFactory qwc)
		{
			_logger = logger;
			_qwc = qwc;
		}

		#endregion

		#region ISourceMetadataService Implementation

		public IEnumerable<string> GetContainerNames(IConnectionProperties connectionProperties, EngineCallContext engineCallContext)
		{
			return WebPackageMetadataUtils.GetDatabases(GetWebPackageConnectionString(connectionProperties), null);
		}

		/// <summary>
		/// A null container name yields null rather than an empty list; any other name still yields
		/// an empty list from the utilities.
		/// </summary>
		public IEnumerable<string> GetOwnerNames(IConnectionProperties connectionProperties, GetOwnerMetadataParameters parameters, EngineCallContext engineCallContext)
		{
			return parameters.ContainerName == null ? null : WebPackageMetadataUtils.GetOwners(GetWebPackageConnectionString(connectionProperties), null, parameters.ContainerName);
		}

		public IEnumerable<TableInfo> GetTables(IConnectionProperties connectionProperties, GetTableMetadataParameters parameters, EngineCallContext engineCallContext)
		{
			return WebPackageMetadataUtils.GetTables(connectionProperties);
		}

		public IEnumerable<HierarchicalTableInfo> GetTableHierarchy(IConnectionProperties connectionProperties, GetTableMetadataParameters parameters, out bool completeHierarchyLoad)
		{
			// The hierarchy key comes from the custom parameter "key" and defaults to an empty
			// string; the utilities ignore it and report the load as incomplete.
			return WebPackageMetadataUtils.GetTableHierarchy(GetWebPackageConnectionString(connectionProperties), null, parameters.CustomParameters.GetStringValue("key", String.Empty), out completeHierarchyLoad);
		}

		public IEnumerable<FieldInfo> GetFields(IConnectionProperties connectionProperties, GetFieldMetadataParameters parameters, EngineCallContext engineCallContext)
		{
			return WebPackageMetadataUtils.GetFields(connectionProperties, GetWebPackageConnectionString(connectionProperties), null, parameters.ContainerName, parameters.OwnerName, parameters.TableName);
		}

		/// <summary>
		/// Returns an empty item list when the created connector does not implement ICanRunCommand.
		/// The command argument joins tableKey and propertyName with an underscore, so a null
		/// tableKey gives "_propertyName".
		/// </summary>
		public ItemsData GetItemsByProperty(ICommandContext context, IConnectionProperties connectionProperties, CustomParametersDictionary parameters, string propertyName, string tableKey = null)
		{
			var items = new List<NameValuePair>();

			var sourceId = connectionProperties.GetConnectionProperty("sourceType");
			ICanRunCommand connector = _qwc.CreateConnectorWrapper(sourceId.Value.GetConnectorId(), sourceId.Value, context.EngineCallContext).Connector as ICanRunCommand;
			if (connector != null)
			{
				var allParameters = WebPackageConnectorHelper.GetAllParameters(connectionProperties);

				// Checking the level first avoids building the interpolated message when trace
				// output is off.
				if (_logger.Level <= LogLevel.Trace)
				{
					_logger.Trace(this, $"About to run command GetItemsByProperty on {connector.GetType().Name} with {tableKey}_{propertyName}.");
				}
				try
				{
					var result = connector.RunCommand("GetItemsByProperty", allParameters, $"{tableKey}_{propertyName}") as System.Collections.Specialized.NameValueCollection;
					if (result != null)
					{
						// Each collection entry becomes a pair built with the collection's value
						// as its first argument and its key as its second.
						foreach (var key in result.AllKeys)
						{
							items.Add(new NameValuePair(result[key], key));
						}
					}
					else if (_logger.Level <= LogLevel.Trace)
					{
						_logger.Trace(this, $"Command GetItemsByProperty on {connector.GetType().Name} with {tableKey}_{propertyName} was expected to return a NameValueCollection but returned {result}.");
					}
				}
				catch (Exception ex)
				{
					_logger.Error(this, ex, $"Command GetItemsByProperty on {connector.GetType().Name} with {tableKey}_{propertyName} errored with: {ex}.");
					// Failures are not rethrown; the caller gets a single item carrying the
					// exception message, and the full exception goes to the error log.
					items.Add(new NameValuePair("Error: " + ex.Message, "Error"));
				}
			}

			return new ItemsData(items);
		}

		public SourceInfoMetadata GetSourceInfoMetadata(IConnectionProperties connectionProperties, EngineCallContext engineCallContext)
		{
			return CreateSourceInfoMetadata();
		}

		/// <summary>
		/// Object names are delimited by square brackets, and the special characters declared are
		/// period, colon, hyphen and space.
		/// </summary>
		public static SourceInfoMetadata CreateSourceInfoMetadata()
		{
			var connectionString = new SourceInfoMetadata
			{
				DelimiterStart = @"[",
				DelimiterEnd = @"]",
				SpecialCharacters = @".:- "
			};
			return connectionString;
		}

		private string GetWebPackageConnectionString(IConnectionProperties connectionProperties)
		{
			// Expects the properties to be a WebPackageConnectionProperties, whose
			// ToSourceConnectionString produces the string passed to the utilities.
			return (connectionProperties as WebPackageConnectionProperties).ToSourceConnectionString();
		}

		public IEnumerable<Property> GetGlobalTableProperties(IConnectionProperties connectionProperties, CustomParametersDictionary parameters)
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
