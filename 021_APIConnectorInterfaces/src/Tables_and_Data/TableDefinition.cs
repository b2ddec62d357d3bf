/*
 * Describes one table a connector can return, built with chained setters that each return the same
 * instance. It holds parameter sets, which Parameters flattens into ParameterUsage entries marked
 * mandatory when they come from a MustContain set. It also holds schema or raw-data settings,
 * tags, linked tables and an optional connection-check validator. Schema and raw mode exclude each
 * other: SetSchema throws once SetIsRaw has run, and SetIsRaw throws once any schema exists, so
 * whichever call comes second fails.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Data;
using APIConnectorInterfaces.Tables_and_Data.Parameters;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Tables_and_Data.Sels;

namespace APIConnectorInterfaces.Tables_and_Data
{
    [DebuggerDisplay("Name = {Name}, IsRaw = {IsRaw}")]
    public class TableDefinition
    {
        /// <summary>
        /// The one-argument form uses the name as the friendly name as well.
        /// </summary>
        public TableDefinition(string name) : this(name, name) { }
        public TableDefinition(string name, string friendlyName)
        {
            Name = name;
            FriendlyName = friendlyName;
            SupportBatchRequests = false;
            // Null means the table neither declares nor forbids async support;
            // SetSupportAsyncRequests and SetForbidsAsyncRequests set it to true or false.
            SupportAsyncRequests = null;
            IsRaw = false;
            DontShowInUIList = false;
            IsConnectionCheckTable = false;
        }

        /// <summary>
        /// Keyed by parameter id; setting the same id again replaces the earlier type.
        /// </summary>
        private readonly IDictionary<string, string> senseParameterTypeOverides = new Dictionary<string, string>();

        public readonly IList<eSpecialTableRequirement> SpecialTableRequirements = new List<eSpecialTableRequirement>();

        /// <summary>
        /// Created on the first AddLinkedTable call; until then LinkedTables returns an empty
        /// sequence.
        /// </summary>
        private IList<TableDefinition> _linkedTables;

        public void AddLinkedTable(TableDefinition def)
        {
            if (_linkedTables == null) { _linkedTables = new List<TableDefinition>(); }
            _linkedTables.Add(def);
        }

        public IEnumerable<TableDefinition> LinkedTables
        {
            get { if (_linkedTables == null) { return Enumerable.Empty<TableDefinition>(); } return _linkedTables; }
        }

        /// <summary>
        /// Null until the first AddParameterSets call; the readers below treat null as no sets.
        /// </summary>
        private IList<ParameterSet> _parameterSets { get; set; }
        public string Name { get; private set; }
        public string FriendlyName { get; private set; }
        public bool DontShowInUIList { get; private set; }
        public string Notes { get; set; }
        private readonly IList<string> _tags = new List<string>();
        public IEnumerable<string> Tags { get { return _tags; } }
        public object TaggedObject { get; private set; }
        public bool SupportBatchRequests { get; set; }
        public bool? SupportAsyncRequests { get; set; }
        public bool IsRaw { get; private set; }
        public bool IsConnectionCheckTable { get; private set; }

        /// <summary>
        /// A lazy iterator that runs again on each enumeration, so sets added later appear; a
        /// parameter placed in two sets is yielded twice, once for each set.
        /// </summary>
        public IEnumerable<ParameterUsage> Parameters
        {
            get
            {
                if (_parameterSets == null) { yield break; }
                foreach (var ps in _parameterSets)
                {
                    foreach (var p in ps.Parameters)
                    {
                        yield return new ParameterUsage(p, ps is MustContain);
                    }
                }
            }
        }
        public IEnumerable<ParameterSet> ParameterSets
        {
            get { if (_parameterSets == null) { return Enumerable.Empty<ParameterSet>(); } 
			else
			{ return _parameterSets.AsEnumerable(); } }
        }

        /// <summary>
        /// Only marks the table; without a validator set by another overload,
        /// ValidateConnectionCheckTable throws.
        /// </summary>
        public TableDefinition SetIsConnectionCheckTable()
        {
            IsConnectionCheckTable = true;
            return this;
        }

        private Action<DataTable> _ValidateConnectionCheckTable;
        /// <summary>
        /// Runs the validator given to one of the SetIsConnectionCheckTable overloads; that
        /// validator signals failure by throwing.
        /// </summary>
        public void ValidateConnectionCheckTable(DataTable dt)
        {
            if (_ValidateConnectionCheckTable == null)
            { throw new QwcException("No _ValidateConnectionCheckTable set."); }
            _ValidateConnectionCheckTable(dt);
        }

        public TableDefinition SetIsConnectionCheckTable(Action<DataTable> validateConnectionResult)
        {
            _ValidateConnectionCheckTable = validateConnectionResult;
            return SetIsConnectionCheckTable();
        }

        /// <summary>
        /// A string expected value binds to this overload; only row 0 is read, and a mismatch
        /// throws ConnectionException with that row's error-message column as its text.
        /// </summary>
        public TableDefinition SetIsConnectionCheckTable(string colToCheckForSuccessStatus, string expectedStatusValue, string colContainingErrorMessage)
        {
            Action<DataTable> validateConnectionCheckTable = dt =>
            {
                if (dt.Rows[0][colToCheckForSuccessStatus].ToString() != expectedStatusValue)
                { throw new ConnectionException(dt.Rows[0][colContainingErrorMessage].ToString()); }
            };

            return SetIsConnectionCheckTable(validateConnectionCheckTable);
        }
        /// <summary>
        /// Non-string expected values bind here and are compared through ToString, so an int 1
        /// matches a cell reading "1"; the table must also hold exactly one row.
        /// </summary>
        public TableDefinition SetIsConnectionCheckTable(string colToCheckForSuccessStatus, object expectedStatusValue, string colContainingErrorMessage)
        {
            Action<DataTable> validateConnectionCheckTable = dt =>
            {
                if (dt.Rows.Count != 1)
                { throw new ConnectionException("Result table should contain single row but contains " + dt.Rows.Count + " rows."); }

                if (dt.Rows[0][colToCheckForSuccessStatus].ToString() != expectedStatusValue.ToString())
                { throw new ConnectionException(dt.Rows[0][colContainingErrorMessage].ToString()); }
            };

            return SetIsConnectionCheckTable(validateConnectionCheckTable);
        }

        public TableDefinition SetTaggedObject(object o)
        {
            TaggedObject = o;
            return this;
        }
        public TableDefinition SetDontShowInUIList()
        {
            DontShowInUIList = true;
            return this;

        }

        public TableSchema Schema { get; private set; }
        public IEnumerable<Selector> Selectors { get; private set; }

        public TableDefinition SetSchemaColumnsFixed(IEnumerable<Selector> sels, eSchemaErrorMode errorMode = eSchemaErrorMode.Exception)
        {
            return SetSchema(sels, errorMode, eSchemaColumnMode.ColumnsFixed);
        }
        /// <summary>
        /// Keeps the selectors, then maps each one to a column with its name and type before
        /// passing them to the TableColumn overload.
        /// </summary>
        public TableDefinition SetSchema(IEnumerable<Selector> sels, eSchemaErrorMode errorMode = eSchemaErrorMode.Exception, eSchemaColumnMode colMode = eSchemaColumnMode.ColumnsFixed)
        {
            Selectors = sels;
            var tableCols = sels.Select(a => new TableColumn(a.Name, a.Type));
            return SetSchema(tableCols, errorMode, colMode);
        }
        public TableDefinition SetSchema(IEnumerable<string> colNames, eSchemaErrorMode errorMode = eSchemaErrorMode.Exception, eSchemaColumnMode colMode = eSchemaColumnMode.ColumnsFixed)
        {
            // Columns built from bare names have a null type.
            var tableCols = colNames.Select(a => new TableColumn(a, null));
            return SetSchema(tableCols, errorMode, colMode);
        }
        public TableDefinition SetSchema(IEnumerable<TableColumn> tableCols, eSchemaErrorMode errorMode = eSchemaErrorMode.Exception, eSchemaColumnMode colMode = eSchemaColumnMode.ColumnsFixed)
        {
            var tableSchema = new TableSchema();
            tableSchema.Columns = tableCols;
            tableSchema.ErrorMode = errorMode;
            tableSchema.ColumnMode = colMode;
            return SetSchema(tableSchema);
        }
        /// <summary>
        /// Every SetSchema overload ends here, so the raw-mode check applies to all of them.
        /// </summary>
        public TableDefinition SetSchema(TableSchema schema)
        {
            if (this.IsRaw)
            {
                throw new QwcException("A schema is being set for a table which is configured as Raw (" + Name + ") which is not expected.");
            }
            Schema = schema;
            return this;
        }

        /// <summary>
        /// Sets a schema whose columns depend on input parameters; because Schema is now non-null,
        /// a later SetIsRaw call throws.
        /// </summary>
        public TableDefinition SetSchemaless(eSchemaErrorMode errorMode = eSchemaErrorMode.Exception)
        {
            Schema = new TableSchema();
            Schema.ErrorMode = errorMode;
            Schema.ColumnMode = eSchemaColumnMode.ColumnsDependOnInputParameters;
            return this;
        }

        /// <summary>
        /// Duplicates are kept, unlike in SetTags.
        /// </summary>
        public TableDefinition AddSpecialTableRequirements(params eSpecialTableRequirement[] req)
        {
            foreach (var r in req)
            {
                this.SpecialTableRequirements.Add(r);
            }
            return this;
        }

        /// <summary>
        /// Each call adds a new, separate set, so two calls with the same parameters create two
        /// independent rules.
        /// </summary>
        public TableDefinition AtMostOneOf(params ParameterBase[] requiredParams)
        {
            this.AddParameterSets(ParameterSetCreator.AtMostOneOf(requiredParams));
            return this;
        }
        public TableDefinition AtLeastOneOf(params ParameterBase[] requiredParams)
        {
            this.AddParameterSets(ParameterSetCreator.AtLeastOneOf(requiredParams));
            return this;
        }

        /// <summary>
        /// Mandatory parameters will get validated. 
        /// </summary>
        public TableDefinition As(eParameterGroupMode groupMode, params ParameterBase[] requiredParams)
        {
            // Any value outside the three listed, such as an integer cast to the enum, reaches the
            // default branch and throws.
            switch (groupMode)
            {
                // AtleastOneOf builds an AtLeastOneOf group, so supplying more than one value is
                // accepted.
                case eParameterGroupMode.AtleastOneOf:
                    return this.AtLeastOneOf(requiredParams);
                case eParameterGroupMode.Optional:
                    return this.AddParameterSets(ParameterSetCreator.Optional(requiredParams));                    
                case eParameterGroupMode.Required:
                    return this.AddParameterSets(ParameterSetCreator.Required(requiredParams));
                default:
                    throw new QwcException($"TableDefinition.As requested with unsupported {nameof(eParameterGroupMode)} '{groupMode}");
            }
        }

        /// <summary>
        /// Mandatory parameters will get validated.
        /// </summary>
        public TableDefinition AsExactlyOneOf(params ParameterBase[] requiredParams)
        {
            this.AddParameterSets(ParameterSetCreator.ExactlyOneOf(requiredParams));
            return this;
        }

        public TableDefinition AsOptional(params ParameterBase[] requiredParams)
        {
            this.AddParameterSets(ParameterSetCreator.Optional(requiredParams));
            return this;
        }        

        /// <summary>
        /// When the condition is false, the table is returned unchanged and no set is added.
        /// </summary>
        public TableDefinition AsOptionalIf(Boolean condition, params ParameterBase[] requiredParams)
        {
            if (condition) { this.AddParameterSets(ParameterSetCreator.Optional(requiredParams)); }
            return this;
        }

        public TableDefinition AsRequired(params ParameterBase[] requiredParams)
        {
            this.AddParameterSets(ParameterSetCreator.Required(requiredParams));
            return this;
        }

        public TableDefinition AsRequiredIf(Boolean condition, params ParameterBase[] requiredParams)
        {
            if (condition) { this.AddParameterSets(ParameterSetCreator.Required(requiredParams)); }
            return this;
        }

        public TableDefinition SetSenseParameterTypeOverride(string parameterId, string uiTypeForSenseIntegration)
        {
            senseParameterTypeOverides[parameterId] = uiTypeForSenseIntegration;
            return this;
        }

        /// <summary>
        /// Sets are appended in call order, which is also the order in which Parameters yields
        /// their entries.
        /// </summary>
        public TableDefinition AddParameterSets(params ParameterSet[] parameterSets)
        {
            if (_parameterSets == null) { _parameterSets = new List<ParameterSet>(); }

            foreach (var ps in parameterSets)
            { _parameterSets.Add(ps); }
            return this;
        }

        /// <summary>
        /// Through As, Required maps to MustContain, Optional to CanContain and AtleastOneOf to
        /// AtLeastOneOf.
        /// </summary>
        public enum eParameterGroupMode
        {
            Required = 0,
            Optional = 1,
            AtleastOneOf = 2
        };

        public TableDefinition SetIsRaw(eRawDataType dataType)
        {           
            return SetIsRaw(new[] { dataType });
        }
        public List<eRawDataType> RawDataTypes { get; private set; }
        /// <summary>
        /// Binary and XML are aliases with the same values as BinaryFile and Xml.
        /// </summary>
        public enum eRawDataType
        {
            Xml = 0,
            Csv = 1,
            Tsv = 2,
            BinaryFile = 3,
            Text = 4,
            Binary = BinaryFile,
            XML = Xml
        };

        /// <summary>
        /// Replaces any raw types from an earlier call with a list copied from the given array.
        /// </summary>
        public TableDefinition SetIsRaw(eRawDataType[] possibleDataTypes)
        {
            if (this.Schema != null)
            {
                throw new QwcException("A schema is set for a table which is being configured as Raw (" + Name + ") which is not expected.");
            }
            IsRaw = true;
            RawDataTypes = possibleDataTypes.ToList();
            return this;
        }

        /// <summary>
        /// Both async setters write the same nullable flag, so the last call wins.
        /// </summary>
        public TableDefinition SetForbidsAsyncRequests()
        {
            SupportAsyncRequests = false;
            return this;
        }
        public TableDefinition SetSupportAsyncRequests()
        {
            SupportAsyncRequests = true;
            return this;
        }

        public TableDefinition SetSupportBatchRequests()
        {
            this.SupportBatchRequests = true;
            return this;
        }

        public TableDefinition SetNotes(string notes)
        {
            Notes = notes;
            return this;
        }

        /// <summary>
        /// Tags already present, compared as exact strings, are skipped, so each tag keeps the
        /// position where it first appeared.
        /// </summary>
        public TableDefinition SetTags(params string[] tags)
        {
            foreach (var tag in tags)
            {
                if (!_tags.Contains(tag))
                { _tags.Add(tag); }
            }
            return this;
        }
    }
}
