/*
 * Chooses the reader for a source query. Binary file loads go to a file storage provider resolved
 * by name from the Autofac container, and every other query goes to a
 * WebPackageConnectorDataReader built from the injected logger factory, connector factory and
 * source filter. It also builds a default query that selects every field of a table.
 */
using System.Collections.Generic;
using Autofac;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.WebPackage.QWC;
using Garvovex.Connectors.WebPackage.QWC.Logging;
using Garvovex.Connectors.WebPackage.Wsp;

namespace Garvovex.Connectors.WebPackage
{
    public class WebPackageConnectionDataReaderFactory : IConnectorSourceDataReaderFactory
    {
        private readonly IQwcLoggerFactory _loggerFactory;
        private readonly IQwcConnectorFactory _connectorFactory;
        private readonly ISourceFilter _sourceFilter;
        private readonly IContainer _container;

        public WebPackageConnectionDataReaderFactory(IQwcLoggerFactory loggerFactory, IQwcConnectorFactory connectorFactory, ISourceFilter sourceFilter, IContainer container)
        {
            _loggerFactory = loggerFactory;
            _connectorFactory = connectorFactory;
            _sourceFilter = sourceFilter;
            _container = container;
        }

        /// <summary>
        /// The named resolve uses the source id from the connection properties; if no provider is
        /// registered under it, Autofac throws instead of falling back to the web package reader.
        /// </summary>
        public IConnectorSourceDataReader Create(ISourceConnection sourceConnection, SourceQueryDescriptor sourceQueryDescriptor,
            IEnumerable<Property> selectProperties = null)
        {
            // A file load goes to the storage provider registered under the source id, as a directory listing does.
            if (sourceQueryDescriptor.IsBinaryFile)
                return new StorageProviderFileReader(_container.ResolveNamed<IFileStorageProvider>(sourceConnection.ConnectionProperties.GetSourceId()), sourceConnection, sourceQueryDescriptor);
            return new WebPackageConnectorDataReader(_loggerFactory, sourceConnection, sourceQueryDescriptor, _connectorFactory, _sourceFilter);
        }

        public SourceQueryDescriptor GetDefaultQueryDescriptor(ICommandContext commandContext, TableInfo tableInfo, SourceInfoMetadata sourceInfoMetadata, GetFieldMetadataParameters parameters)
        {
            string sqlQuery = "SELECT ";
            // Fields Id and Name of table Users give "SELECT Id, Name FROM Users". Names are not
            // quoted or escaped, and a table with no fields gives "SELECT  FROM Users".
            for (int i = 0; i < tableInfo.Fields.Length; i++)
            {
                sqlQuery += tableInfo.Fields[i].Name;
                if (i < tableInfo.Fields.Length - 1)
                    sqlQuery += ", ";
            }
            sqlQuery += " FROM " + tableInfo.TableName;
            return SourceQueryDescriptor.CreateSingleTableDescriptor(sqlQuery, tableInfo.TableName, tableInfo.Fields, tableInfo.TableQualifiers, parameters.TableProperties, false, true);
        }
    }
}
