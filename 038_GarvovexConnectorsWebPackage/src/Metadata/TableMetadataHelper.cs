/*
 * Turns the table definitions exposed by an API connector into QwcTableInfo descriptions whose
 * property lists describe input forms. Tables are first filtered by the source filter, and any
 * table that reads from or writes to disk is dropped, as is the one named OtherData. Callers then
 * get all non-connection tables, the single connection-check table, or one table by name. Each
 * parameter becomes a Property whose input type, options, notes and metadata tags come from the
 * parameter's type and UI type. OAuth parameters expand into a token property plus one property
 * per OAuth key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using APIConnectorEngine.Dalnebex.Integrated;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Tables_and_Data;
using APIConnectorInterfaces.Tables_and_Data.Parameters;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.WebPackage.QWC;

namespace Garvovex.Connectors.WebPackage.Metadata
{
  public static class TableMetadataHelper
  {
    /// <summary>
    /// Throws QwcException for an unknown sourceId, whereas GetTableInfo returns null in the same
    /// case.
    /// </summary>
    public static IList<QwcTableInfo> GetTableInfoExcludingConnectionTable(IDictionary<string, IAPIConnector> connectors,
        string sourceId, ISourceFilter sourceFilter)
    {
      if (!connectors.ContainsKey(sourceId))
        throw new QwcException("Connector '" + sourceId + "' not found!");

      IEnumerable<TableDefinition> tables = GetAllTables(connectors[sourceId], sourceId, sourceFilter).Where(t => !t.IsConnectionCheckTable);
      List<QwcTableInfo> list = new List<QwcTableInfo>();

      // The counter is incremented before each call, and CreateTableInfo increments its own copy
      // again. So the first table gets SortOrder 2, the second 3, and so on, in the order the
      // connector lists them.
      var sortOrder = 0;
      foreach (var table in tables)
      {
        // The source filter decides, table by table, whether the table is flagged for add-data.
        QwcTableInfo tableInfo = CreateTableInfo(table, sourceFilter.IncludeInAddData(sourceId, table.Name), ++sortOrder);
        list.Add(tableInfo);
      }

      return list.OrderBy(a => a.SortOrder).ToList();
    }

    public static TableDefinition GetConnectionTable(IAPIConnector connector, string sourceId, ISourceFilter sourceFilter)
    {
      // SingleOrDefault returns null when no connection-check table passes the filters, and throws
      // InvalidOperationException if more than one does.
      return GetAllTables(connector, sourceId, sourceFilter).SingleOrDefault(t => t.IsConnectionCheckTable);
    }

    public static QwcTableInfo GetTableInfo(IDictionary<string, IAPIConnector> connectors, string sourceId, ISourceFilter sourceFilter, string tableName)
    {
      if (!connectors.ContainsKey(sourceId))
        return null;

      // Names are matched exactly and case-sensitively; two filtered tables with the same name
      // make SingleOrDefault throw.
      TableDefinition tableDefinition = GetAllTables(connectors[sourceId], sourceId, sourceFilter).SingleOrDefault(t => t.Name == tableName);

      if (tableDefinition == null) return null;

      // Passing 0 gives the returned info SortOrder 1.
      return CreateTableInfo(tableDefinition, sourceFilter.IncludeInAddData(sourceId, tableDefinition.Name), 0);
    }

    private static IEnumerable<TableDefinition> GetAllTables(IList<IAPIConnector> connectors, string connectorId, string sourceId, ISourceFilter sourceFilter)
    {
      IAPIConnector directory = connectors.SingleOrDefault(a => a.ConnectorId == connectorId);

      if (directory == null)
        throw new QwcException("Connector '" + connectorId + "' not found!");

      return GetAllTables(directory, sourceId, sourceFilter);
    }

    private static IEnumerable<TableDefinition> GetAllTables(IAPIConnector connector, string sourceId, ISourceFilter sourceFilter)
    {
      // The Where predicates are deferred, so the source filter runs only when the caller
      // iterates. Both tables and linked tables are considered.
      return connector.GetTableSet().TablesAndLinkedTables.Where(t => (sourceFilter.Allow(sourceId, t.Name))).Where(t => !ReadsOrWritesToDisk(t.SpecialTableRequirements) && t.Name != "OtherData");
    }

    private static bool ReadsOrWritesToDisk(IEnumerable<eSpecialTableRequirement> reqs)
    {
      return reqs.Contains(eSpecialTableRequirement.TableIsReadFromDisk) || reqs.Contains(eSpecialTableRequirement.TableWritesToDisk);
    }

    private static QwcTableInfo CreateTableInfo(TableDefinition table, bool includeInAddData, int sortOrder)
    {
      QwcTableInfo tableInfo = new QwcTableInfo(table.Name, table.IsConnectionCheckTable, table.IsRaw, includeInAddData)
      {
        DisplayName = table.FriendlyName,
        Description = table.Notes,
        SortOrder = ++sortOrder
      };

      // Connection-check tables expose connection and OAuth parameters; all other tables expose
      // only non-connection parameters.
      var propertyList = table.IsConnectionCheckTable ? GetConnectionProperties(table) : GetProperties(table);

      propertyList.ForEach(p => tableInfo.PropertiesList.Add(p));

      return tableInfo;
    }

    public static List<Property> GetConnectionProperties(TableDefinition tableDefinition)
    {
      List<Property> list = new List<Property>();

      // Parameters that are neither OAuth nor connection parameters are skipped. OAuth expansions
      // are added without the name check below, so they can repeat a name. For plain connection
      // parameters, the first property of each name is kept.
      foreach (ParameterUsage parameterUsage in tableDefinition.Parameters)
      {
        if (parameterUsage.Parameter.HasOAuthKeys)
        {
          List<Property> oAuthProperties = GetOAuthProperties(parameterUsage);
          list.AddRange(oAuthProperties);
        }
        else if (parameterUsage.Parameter.IsConnectionParam)
        {
          Property property = GetPropertyFromParameterNode(parameterUsage);
          if (parameterUsage.Parameter.Encrypted)
          {
            // Encrypted parameters end up with both this tag and the Encrypted tag added in
            // GetPropertyFromParameterNode.
            property.AddMetadataTag("SpecialFieldPassword");
          }

          if (!list.Any(x => x.Name == property.Name))
          {
            list.Add(property);
          }
        }
      }

      return list;
    }

    private static List<Property> GetProperties(TableDefinition tableDefinition)
    {
      List<Property> list = new List<Property>();

      // When parameters share a name, the first one is kept.
      foreach (ParameterUsage parameterUsage in tableDefinition.Parameters.Where(a => !a.Parameter.IsConnectionParam))
      {
        Property property = GetPropertyFromParameterNode(parameterUsage);
        if (!list.Any(x => x.Name == property.Name))
        {
          list.Add(property);
        }
      }
      return list;
    }

    private static Property GetPropertyFromParameterNode(ParameterUsage parameterUsage)
    {
      // This is a direct cast, so a parameter that is not a ParameterSimple throws
      // InvalidCastException.
      var parameterSimple = (ParameterSimple)parameterUsage.Parameter;
      string label = parameterSimple.Label;

      if (parameterSimple.Type == eInputParameterType.JustMutedDateTimeControl)
      {
        // For example, the label Start becomes Start (DD-MM-YYYY).
        label += " (DD-MM-YYYY)";
      }

      string notes = parameterSimple.Notes;

      string defaultValue = parameterSimple.DefaultValue;
      // Checkbox defaults are not appended. With empty notes and default 10 the notes become
      // Default=10. With notes Page size they become Page size (Default=10)..
      if (!string.IsNullOrEmpty(defaultValue) && parameterSimple.Type != eInputParameterType.CheckControl)
      {
        if (string.IsNullOrEmpty(notes))
        {
          notes = "Default=" + defaultValue + ".";
        }
        else
        {
          notes += " (Default=" + defaultValue + ").";
        }
      }

      string initialValue = "";
      if (!string.IsNullOrEmpty(parameterSimple.InitialUIValue))
      {
        initialValue = parameterSimple.InitialUIValue;
      }

      // The out list is null unless the UI type is a list-like control that has possible values.
      string inputType = GetInputType(parameterSimple, out var selectItems);

      Property property;
      if (inputType == "fileupload")
      {
        property = new FileUploadProperty(parameterSimple.Key, label)
        {
          InputType = inputType,
          Description = notes ?? "",
          IsRequired = false,
          Value = initialValue,
          GroupName = "",
          StyleName = "",
          AllowMultipleFiles = false,
          ButtonLabelText = GetSenseMetadataValue(parameterSimple, "ButtonLabelText", "Select file"),
          FileExtensions = GetSenseMetadataValue(parameterSimple, "FileExtensions", "*.*"),
          TotalFileSizeLimit = GetSenseMetadataInt(parameterSimple, "TotalFileSizeLimit", "1000")
        };

        // File uploads are never marked required, whatever the parameter usage says. Their button
        // text, extensions and size limit come from the parameter's metadata, with fallbacks.
        property.AddMetadataTag("SpecialSecurableField");
      }
      else
      {
        property = new Property(parameterSimple.Key, label)
        {
          InputType = inputType,
          Description = notes ?? "",
          IsRequired = parameterUsage.Mandatory,
          Value = initialValue,
          GroupName = "",
          StyleName = ""
        };
      }

      property.UseSharedValue = parameterSimple.SenseMetaData_useSharedValue;

      // A fixed list takes precedence. Otherwise a parameter whose possible values come from
      // source Other1 gets an empty list pointing at the dynamicselectprop collection, and any
      // other parameter gets no options.
      if (selectItems != null)
      {
        property.InputOptions = new OptionsList(selectItems) { CollectionProperty = "" };
      }
      else if (parameterSimple.PossibleValueSource == ParameterSimple.ePossibleValueSource.Other1)
      {
        property.InputOptions = new OptionsList { CollectionProperty = "dynamicselectprop" };
      }

      if (parameterSimple.Encrypted)
      {
        property.AddMetadataTag(QwcMetadataTagNames.Encrypted);
      }

      // Every property gets a tag derived from the name of its parameter mode.
      property.AddMetadataTag(QwcMetadataTagNames.GetMetadataTag(parameterSimple.ParameterMode.ToString()));

      return property;
    }

    private static string GetInputType(ParameterSimple parameterSimple, out List<NameValuePair> selectItems)
    {
      selectItems = null;
      string inputType = "text";

      // Order matters here: a check control becomes a checkbox whatever its UI type. A TextBox UI
      // type maps to password, and unmatched UI types fall back to text.
      if (parameterSimple.Type == eInputParameterType.CheckControl)
      {
        inputType = "checkbox";
      }
      else if (parameterSimple.UiType == eParameterExUIType.ListControl || parameterSimple.UiType == eParameterExUIType.TextDDItemsSelectable || parameterSimple.UiType == eParameterExUIType.CheckedListControl)
      {
        inputType = parameterSimple.UiType == eParameterExUIType.CheckedListControl ? "checkedlist" : "select";
        if (parameterSimple.PossibleValues != null)
        {
          selectItems = parameterSimple.PossibleValues.Select(p => new NameValuePair(p.FriendlyName, p.Value)).ToList();
        }
      }
      else if (parameterSimple.UiType == eParameterExUIType.TextBox)
      {
        inputType = "password";
      }
      else if (parameterSimple.UiType == eParameterExUIType.TextArea)
      {
        inputType = "multilinetext";
      }
      else if (parameterSimple.UiType == eParameterExUIType.FileUploadControl)
      {
        inputType = "fileupload";
      }

      return inputType;
    }

    private static string GetSenseMetadataValue(ParameterSimple parameter, string metadataName, string defaultValue)
    {
      string value = parameter.SenseMetaData[metadataName];
      if (string.IsNullOrEmpty(value))
        return defaultValue;

      return value;
    }

    private static int GetSenseMetadataInt(ParameterSimple parameter, string metadataName, string defaultValue)
    {
      string strValue = GetSenseMetadataValue(parameter, metadataName, defaultValue);

      int n = 0;
      // The && short-circuits, so if the metadata value parses, n holds it. Otherwise the default
      // string is tried, and 1000 is returned only when both fail. For example, metadata 500 gives
      // 500, and metadata abc with default 1000 gives 1000.
      if (!int.TryParse(strValue, out n) && !int.TryParse(defaultValue, out n))
        return 1000;
      else
        return n;
    }

    private static List<Property> GetOAuthProperties(ParameterUsage parameterUsage)
    {
      ParameterBase parameter = parameterUsage.Parameter;
      // The token property takes the parameter's key and label, is shown as an oauth input, and is
      // tagged both as a password and as part of the connector name.
      Property tokenProperty = new Property(parameter.Key, parameter.Label)
      {
        Description = "",
        GroupName = "",
        IsRequired = parameterUsage.Mandatory,
        StyleName = "",
        Value = ""
      };
      List<Property> list = new List<Property>();
      tokenProperty.InputType = "oauth";
      tokenProperty.AddMetadataTag("SpecialFieldPassword");
      tokenProperty.AddMetadataTag("ConnectorNamePart");
      list.Add(tokenProperty);

      // Each OAuth key becomes its own property, named and labelled with the key, using input type
      // none_password. Its IsRequired is left at the Property default.
      foreach (string oAuthKey in parameter.OAuthKeys)
      {
        Property oAuthKeyProperty = new Property(oAuthKey, oAuthKey)
        {
          InputType = "none_password",
          Description = "",
          GroupName = "",
          StyleName = "",
          Value = ""
        };

        // There is currently no way to NOT have a metadata tag, so need to remove it manually
        typeof(Property).GetProperty("MetadataTag").SetValue(oAuthKeyProperty, "");

        list.Add(oAuthKeyProperty);
      }

      return list;
    }
  }
}
