using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.Factories;
using Garvovex.Connectors.Common.JSON;
using Garvovex.Connectors.Common.Metadata;
using Garvovex.Connectors.Common.Services;
using Garvovex.Connectors.Common.Source;
using GarvovexView.Qvx.QvxLibrary;
using Sdk = Garvovex.Connectors.SDK.Common;

namespace Garvovex.Connectors.Common
{
    /// <summary>
    /// This SDK's types derive from the new SDK's of the same name; an object the new SDK made is
    /// taken as this SDK's with the values of its settable properties.
    /// </summary>
    internal static class Adapt
    {
        /// <summary>
        /// Null stays null, and a value already of type T is returned as the same object. Otherwise
        /// T must derive from the value's runtime type, or SetValue throws. Values are copied by
        /// reference, so nested objects are shared.
        /// </summary>
        public static T As<T>(object value) where T : class, new()
        {
            if (value == null || value is T) return value as T;
            var result = new T();
            // Read-only properties are not copied. Indexers are skipped because GetValue without
            // index arguments would throw.
            foreach (var property in value.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                property.SetValue(result, property.GetValue(value));
            }
            return result;
        }

        public static ISourceConnection Unwrap(Sdk.Source.ISourceConnection connection)
        {
            // Only connections wrapped in SourceConnectionAdapter are accepted; any other kind
            // throws InvalidCastException.
            return ((SourceConnectionAdapter)connection).Connection;
        }
    }

    /// <summary>A source connection of this SDK as the new SDK calls it.</summary>
    internal class SourceConnectionAdapter : Sdk.Source.ISourceConnection
    {
        public SourceConnectionAdapter(ISourceConnection connection)
        {
            Connection = connection;
        }

        public ISourceConnection Connection { get; private set; }
        public object NativeConnection => Connection.NativeConnection;
        public Sdk.Metadata.IConnectionProperties ConnectionProperties => Connection.ConnectionProperties;
        public bool IsConnected => Connection.IsConnected;

        public bool TestConnect(EngineCallContext engineCallContext, out string message, out string detailMessage, string connectionName = null, string connectionId = null)
        {
            // The engine context, connection name and connection id are not passed on.
            return Connection.TestConnect(out message, out detailMessage);
        }

        public void Connect(EngineCallContext engineCallContext)
        {
            Connection.Connect();
        }

        public void Close()
        {
            Connection.Close();
        }

        public void Dispose()
        {
            // Only closes the wrapped connection; nothing else is released.
            Connection.Close();
        }
    }

    internal class DataReaderAdapter : Sdk.Source.IConnectorSourceDataReader
    {
        private readonly IConnectorSourceDataReader reader;

        public DataReaderAdapter(IConnectorSourceDataReader reader)
        {
            this.reader = reader;
        }

        /// <summary>
        /// A new adapter on each read, so two reads are never the same object.
        /// </summary>
        public Sdk.Source.ISourceConnection SourceConnection => new SourceConnectionAdapter(reader.SourceConnection);
        public Exception ReadException => reader.ReadException;

        public void Read(BlockingCollection<object[]> sourceDataRows, EngineCallContext engineCallContext, Sdk.Source.GetDataOptions getDataOptions)
        {
            // The engine context and data options are ignored; the wrapped reader fills the
            // collection.
            reader.Read(sourceDataRows);
        }

        public void CancelAsync()
        {
            reader.CancelAsync();
        }

        public Sdk.DataContracts.PreviewDataResult PreviewData(int rowCount, EngineCallContext engineCallContext)
        {
            // The rows of this SDK are wrapped in the new SDK's result.
            return new Sdk.DataContracts.PreviewDataResult(reader.PreviewData(rowCount));
        }
    }

    internal class DataReaderFactoryAdapter : Sdk.Factories.IConnectorSourceDataReaderFactory
    {
        private readonly IConnectorSourceDataReaderFactory factory;

        public DataReaderFactoryAdapter(IConnectorSourceDataReaderFactory factory)
        {
            this.factory = factory;
        }

        /// <summary>The descriptor is the one this SDK's query parser or factory made.</summary>
        public Sdk.Source.IConnectorSourceDataReader Create(Sdk.Source.ISourceConnection sourceConnection, Sdk.Source.SourceQueryDescriptor sourceQueryDescriptor, IEnumerable<Sdk.DataContracts.Property> selectProperties = null)
        {
            // selectProperties is ignored. A descriptor not of this SDK's type throws
            // InvalidCastException.
            return new DataReaderAdapter(factory.Create(Adapt.Unwrap(sourceConnection), (SourceQueryDescriptor)sourceQueryDescriptor));
        }

        public Sdk.Source.SourceQueryDescriptor GetDefaultQueryDescriptor(Sdk.Commands.ICommandContext commandContext, Sdk.DataContracts.TableInfo tableInfo, Sdk.Metadata.SourceInfoMetadata sourceInfoMetadata, Sdk.Services.GetFieldMetadataParameters parameters)
        {
            // The command context is ignored; each argument is converted with Adapt.As.
            return factory.GetDefaultQueryDescriptor(Adapt.As<TableInfo>(tableInfo), Adapt.As<SourceInfoMetadata>(sourceInfoMetadata), Adapt.As<GetFieldMetadataParameters>(parameters));
        }
    }

    internal class QueryParserServiceAdapter : Sdk.Services.IQueryParserService
    {
        private readonly IQueryParserService parser;

        public QueryParserServiceAdapter(IQueryParserService parser)
        {
            this.parser = parser;
        }

        public Sdk.Source.SourceQueryDescriptor Parse(Sdk.Source.ISourceConnection sourceConnection, string query, EngineCallContext engineCallContext, Sdk.Services.GetTableMetadataParameters tableMetadataParameters)
        {
            // The engine context and table metadata parameters are not passed on.
            return parser.Parse(Adapt.Unwrap(sourceConnection), query);
        }
    }

    /// <summary>The connection properties are the ones this SDK's factory made.</summary>
    internal class SourceMetadataServiceAdapter : Sdk.Services.ISourceMetadataService
    {
        private readonly ISourceMetadataService service;

        public SourceMetadataServiceAdapter(ISourceMetadataService service)
        {
            this.service = service;
        }

        public IEnumerable<string> GetContainerNames(Sdk.Metadata.IConnectionProperties connectionProperties, EngineCallContext engineCallContext)
        {
            // Properties not of this SDK's kind throw InvalidCastException, as in every method
            // here.
            return service.GetContainerNames((IConnectionProperties)connectionProperties);
        }

        public IEnumerable<string> GetOwnerNames(Sdk.Metadata.IConnectionProperties connectionProperties, Sdk.Services.GetOwnerMetadataParameters parameters, EngineCallContext engineCallContext)
        {
            return service.GetOwnerNames((IConnectionProperties)connectionProperties, Adapt.As<GetOwnerMetadataParameters>(parameters));
        }

        public IEnumerable<Sdk.DataContracts.TableInfo> GetTables(Sdk.Metadata.IConnectionProperties connectionProperties, Sdk.Services.GetTableMetadataParameters parameters, EngineCallContext engineCallContext)
        {
            return service.GetTables((IConnectionProperties)connectionProperties, Adapt.As<GetTableMetadataParameters>(parameters));
        }

        public IEnumerable<Sdk.DataContracts.FieldInfo> GetFields(Sdk.Metadata.IConnectionProperties connectionProperties, Sdk.Services.GetFieldMetadataParameters parameters, EngineCallContext engineCallContext)
        {
            return service.GetFields((IConnectionProperties)connectionProperties, Adapt.As<GetFieldMetadataParameters>(parameters));
        }

        public Sdk.DataContracts.ItemsData GetItemsByProperty(Sdk.Commands.ICommandContext context, Sdk.Metadata.IConnectionProperties connectionProperties, Sdk.DataContracts.CustomParametersDictionary parameters, string propertyName, string tableKey = null)
        {
            var customParameters = new CustomParametersDictionary();
            // Null parameters count as empty. The entries are copied into this SDK's dictionary
            // type.
            foreach (var pair in parameters ?? new Sdk.DataContracts.CustomParametersDictionary()) customParameters[pair.Key] = pair.Value;
            // tableKey and the command context are not passed on.
            return new Sdk.DataContracts.ItemsData(service.GetItemsByProperty((IConnectionProperties)connectionProperties, customParameters, propertyName));
        }

        public Sdk.Metadata.SourceInfoMetadata GetSourceInfoMetadata(Sdk.Metadata.IConnectionProperties connectionProperties, EngineCallContext engineCallContext)
        {
            return service.GetSourceInfoMetadata((IConnectionProperties)connectionProperties);
        }
    }

    /// <summary>A JSON command of this SDK, called with the request's connection string, user, credentials and parameters.</summary>
    internal class JsonRequestCommandAdapter : Sdk.Commands.IConnectorCommand
    {
        private readonly IJsonRequestCommand command;

        public JsonRequestCommandAdapter(IJsonRequestCommand command)
        {
            this.command = command;
        }

        public Sdk.Commands.DataContractResponse Execute(Sdk.Commands.ICommandContext commandContext, Sdk.Commands.ICommandRequestParameters requestParameters)
        {
            // The command context is not passed on.
            return command.Execute(requestParameters.ConnectionStringJson, requestParameters.UserId, requestParameters.CredentialsConnectionString, requestParameters.UserParameters);
        }
    }
}
