/*
 * Builds a tree of records from named fields, nested objects and nested arrays, then flattens it
 * into rows plus a script of LOAD statements over a resident table named
 * SalesforceConnectorMaster. Callers build the tree with the Add methods, set the duplicate-name
 * and key strategies on each record, then call Flatten on the root. Flatten calls the private
 * recursive Flat, which gives each record one row and stacks every descendant row beneath it. The
 * rows are linked by generated PK_ and FK_ columns drawn from the process-wide KeyGen counter, and
 * Flatten then pads every row to the same set of columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Connectors.SFDC.Core.Flattenizer
{
    /// <summary>
    /// One named value on a record. Alias, when set and different from Name, renames the column in
    /// the generated LOAD list; DataRecord never reads Metadata.
    /// </summary>
    public class DataField
    {
        public string Name;
        public object Value;
        public object Metadata; 
        public string Alias = string.Empty;
    }

    /// <summary>
    /// Column key for a flattened row; Genedared marks the PK_ and FK_ key columns that Flat adds.
    /// The class compares by reference, so rows are searched by Name rather than by dictionary key
    /// lookup.
    /// </summary>
    public class FlatFieldIndo
    {
        public string Name;
        public bool Genedared;
        public FlatFieldIndo(string name) : this(name, false)
        { Name = name; }
        public FlatFieldIndo(string name, bool generated)
        {
            Name = name;
            Genedared = generated;
        }
    }

    /// <summary>
    /// A node whose FullName is its dotted path from the root, used as the column prefix and as the
    /// table label in the load script. Arrays accept only nested objects, and their elements take
    /// their names from the array's parent.
    /// </summary>
    public class DataRecord
    {
        internal List<DataField> NestedFields = new List<DataField>();
        internal List<DataRecord> NestedObjects = new List<DataRecord>();
        internal List<DataRecord> NestedArrays = new List<DataRecord>();
        public readonly string Name;
        internal object Metadata;
        internal readonly bool IsArray;
        /// <summary>
        /// Both strategies are per instance; the Add methods do not copy them to the children they
        /// create.
        /// </summary>
        private UniqFieldNameStrategy _uniqStrategy;
        internal string FullName;
        private RelationStrategy _relationStrategy;
        
        public DataRecord(string name)
        {
            Name = name;
            FullName = name;            
        }
        public DataRecord(bool isArray, string name)
           : this(name)
        {
            IsArray = isArray;         
        }

        public void SetUniqueNodeNameStrategy(UniqFieldNameStrategy strategy)
        {
            _uniqStrategy = strategy;
        }

        public void SetKeyInjectionStrategy(RelationStrategy relationStrategy)
        {
            _relationStrategy = relationStrategy;
        }

        /// <summary>
        /// Rows from Flat have different column sets, so this first collects every column name in
        /// the order met, keeping the first FlatFieldIndo seen for each name. It then rebuilds each
        /// row with all those columns and null where the row lacks one. When key columns exist, the
        /// root's strategy is Key, and only the root's own row holds PK_ of the root. The WHERE
        /// filter built from the first generated PK_ column therefore keeps that row.
        /// </summary>
        public Tuple<List<Dictionary<FlatFieldIndo, object>>, string> Flatten(bool generateLoadStatement = true)
        {
            var flatResult = new List<Dictionary<FlatFieldIndo, object>>();
            var allFieldNames = new List<FlatFieldIndo>();

            var _flat = Flat(generateLoadStatement);

            _flat.Item1.ForEach(r => r.Keys.ToList().ForEach(rk => {
                if (!allFieldNames.Any(x => x.Name == rk.Name))
                {
                    allFieldNames.Add(rk);
                }
            }));
            var loadStatement = _flat.Item2;

            _flat.Item1.ForEach(r =>
            {
                var flatRecord = new Dictionary<FlatFieldIndo, object>();
                allFieldNames.ForEach(fn => {
                    // A fresh key object is made for every row, and the value is found by Name
                    // because keys compare by reference.
                    if (r.Any(x => x.Key.Name == fn.Name))
                    {
                        flatRecord.Add(new FlatFieldIndo(fn.Name, fn.Genedared), r.FirstOrDefault(x => x.Key.Name == fn.Name).Value);
                    } else
                    {
                        flatRecord.Add(new FlatFieldIndo(fn.Name, fn.Genedared), null);
                    }
                    ;
                });
                flatResult.Add(flatRecord);
            });
            if (generateLoadStatement)
            {
                if (allFieldNames.Any(x => x.Genedared))
                {
                    loadStatement += string.Format(" \nRESIDENT SalesforceConnectorMaster  WHERE NOT IsNull([{0}]);", allFieldNames.FirstOrDefault(fn => fn.Genedared && fn.Name.StartsWith("PK_")).Name);
                }
                else
                {
                    loadStatement += " \nRESIDENT SalesforceConnectorMaster;";
                }
            }

            return Tuple.Create(flatResult, loadStatement);
        }
        /// <summary>
        /// Returns this record's rows and its load script, leaving this record's own LOAD open so
        /// the caller can append its FK column and RESIDENT clause. The key is taken before any
        /// child is flattened. For root Account with child Owner and a fresh counter, Account gets
        /// 1 and Owner gets 2, the Owner row gets FK_AccountOwner = 1, and the rows come out as the
        /// Account row and then the Owner row.
        /// </summary>
        private Tuple<List<Dictionary<FlatFieldIndo, object>>, string> Flat(bool generateLoadStatement)
        {
            string loadStatement = string.Empty;

            // KeyGen is shared by all trees and calls, so keys keep rising between Flatten calls
            // until Reset.
            var primaryKey = KeyGen.GenKey();
            var localFields = new Dictionary<FlatFieldIndo, object>() ;
            var localRows = new List<Dictionary<FlatFieldIndo, object>>() { localFields };

            NestedFields.ForEach(x=> 
            {
                // Column names are FullName plus the field name, the same text
                // GetFieldNameWithAlias writes into the LOAD list.
                var nestedFieldName = $"{this.FullName}.{x.Name}";
                localFields.Add(new FlatFieldIndo(nestedFieldName), x.Value);
            });

            NestedObjects.ForEach(no =>
            {
                // The child's script comes first and ends with its LOAD still open; the text
                // appended below adds the FK column and closes it.
                var result = no.Flat(generateLoadStatement);
                if (generateLoadStatement)
                {
                    loadStatement += result.Item2;
                }
               
                // The FK name joins FullName and the child name with no dot, so Account and Owner
                // give FK_AccountOwner; its value is this record's key, not the child's.
                var foreingKeyName = $"FK_{this.FullName}{no.Name}";
                result.Item1.ForEach(nor => {
                    // Child rows are kept only under RelationStrategy.Key; with any other strategy
                    // they are dropped, and only a plain RESIDENT clause is written for the child.
                    if (_relationStrategy == RelationStrategy.Key)
                    {
                        nor.Add(new FlatFieldIndo(foreingKeyName, true), primaryKey);
                        localRows.Add(nor);
                    }
                       
                });
                if (_relationStrategy == RelationStrategy.Key)
                {
                    if (generateLoadStatement)
                    {
                        loadStatement += string.Format(", \n\t{0} AS {1}Key \nRESIDENT SalesforceConnectorMaster  WHERE NOT IsNull([{0}]);", foreingKeyName, this.FullName);
                    }
                }
                else if (generateLoadStatement)
                {
                    loadStatement += " \nRESIDENT SalesforceConnectorMaster;";
                }
            });
            // The array itself yields no row and no key. Each element object is flattened and
            // linked straight to this record by an FK, as if it were a direct child.
            NestedArrays.ForEach(x =>
            {
                var nestedArrayRows = new List<Dictionary<FlatFieldIndo, object>>();
                x.NestedObjects.ForEach(no =>
                {
                    var result = no.Flat(generateLoadStatement);
                    if (generateLoadStatement)
                    {
                        loadStatement += result.Item2;
                    }
                    var foreingKeyName = $"FK_{this.FullName}{no.Name}";
                    result.Item1.ForEach(nor => {
                        if (_relationStrategy == RelationStrategy.Key)
                        {
                            nor.Add(new FlatFieldIndo(foreingKeyName, true), primaryKey);
                            nestedArrayRows.Add(nor);
                        }
                    });
                    if (_relationStrategy == RelationStrategy.Key)
                    {
                        if (generateLoadStatement)
                        {
                            loadStatement += string.Format(", \n\t{0} AS {1}Key \nRESIDENT SalesforceConnectorMaster WHERE NOT IsNull([{0}]);", foreingKeyName, this.FullName);
                        }
                    }
                    else if (generateLoadStatement)
                    {
                        loadStatement += " \nRESIDENT SalesforceConnectorMaster;";
                    }
                });
                nestedArrayRows.ForEach(nar => {
                    localRows.Add(nar);
                });
                  
            });

            var primaryKeyName = $"PK_{this.FullName}";

            if (generateLoadStatement)
            {
                // This record's LOAD header is appended after all descendant scripts, so in the
                // final text children come before their parents.
                loadStatement += $"\n\n{this.FullName}:";
                loadStatement += $"\nLOAD ";
                var withAlias = NestedFields.Select(nf => GetFieldNameWithAlias(this.FullName, nf)).ToList();
                
                if (withAlias.Any())
                {
                    loadStatement += string.Join(", \n\t", withAlias);
                    // localRows always holds at least row 0, so this comma is added once fields
                    // exist and a key column follows.
                    if (localRows.Count > 0 && _relationStrategy == RelationStrategy.Key)
                    {
                        loadStatement += $", ";
                    }
                }
            }
            if (localRows.Count > 0)
            {
                if (_relationStrategy == RelationStrategy.Key)
                {
                    // Only row 0, this record's own row, gets this PK; descendant rows carry their
                    // own PK and the FK pointing here.
                    localRows[0].Add(new FlatFieldIndo(primaryKeyName, true), primaryKey);
                    if (generateLoadStatement)
                    {
                        loadStatement += $" \n\t{primaryKeyName} AS {this.FullName}Key ";
                    }
                }
            }

            return Tuple.Create(localRows, loadStatement);
        }
        /// <summary>
        /// Fields go in one at a time through AddDirectField, so a duplicate that throws leaves the
        /// earlier fields of the list already added.
        /// </summary>
        public DataRecord AddDirectFieldRange(List<DataField> fields)
        {
            if(IsArray)
            {
                throw new Exception("Nested array can contain only nested objects");
            }
            fields.ForEach(f => {
                this.AddDirectField(f);
            });
            return this;
        }
        public DataRecord AddDirectField(DataField field)
        {
            if (IsArray)
            {
                throw new Exception("Nested array can contain only nested objects");
            }
            // Duplicates are matched case-insensitively under the current culture, so Name and
            // NAME are the same field.
            var existingField = NestedFields.FirstOrDefault(x => String.Equals(x.Name, field.Name, StringComparison.CurrentCultureIgnoreCase));
            if (existingField != null)
            {
                var existingIndex = NestedFields.IndexOf(existingField);
                // UniqueStrategyDecision may swap the local reference through ref, and the
                // write-back at the same index makes Rewrite take effect and keeps the field's
                // position.
                UniqueStrategyDecision(
                    ref existingField, 
                    field);
                NestedFields[existingIndex] = existingField;
            }
            else
            {
                NestedFields.Add(field);
            }
            return this;
        }
        /// <summary>
        /// Returns the new child rather than this record, so chained calls build downward. The
        /// child gets its FullName at once but no strategies.
        /// </summary>
        public DataRecord AddNestedObject(string name)
        {
            var no = new DataRecord(name);
            NestedObjects.Add(no);
            SetFullName(no);
            return no;

        }
        /// <summary>
        /// Removal is by reference; the removed record keeps the FullName values it had.
        /// </summary>
        public void RemoveNestedObject(DataRecord no)
        {
            this.NestedObjects.Remove(no);
            return;
        }
        /// <summary>
        /// Attaching an existing subtree rewrites the FullName of the subtree root and of every
        /// descendant to fit this position.
        /// </summary>
        public DataRecord AddNestedObject(DataRecord no)
        {
            NestedObjects.Add(no);
            SetFullName(no);
            return no;
        }

        public DataRecord AddNestedArray(string name)
        {
            if (IsArray)
            {
                throw new Exception("Nested array can contain only nested objects");
            }
            var no = new DataRecord(true, name);
            NestedArrays.Add(no);
            SetFullName(no);
            return no;
        }
        /// <summary>
        /// Under an array, the array's own name is cut from its FullName. For array
        /// Account.Contacts named Contacts, LastIndexOf gives 8, Substring(0, 7) is Account, and
        /// element Contact becomes Account.Contact. The recursion then renames every descendant
        /// from the new name.
        /// </summary>
        private void SetFullName(DataRecord child)
        {
            if (IsArray)
            {
                child.FullName = this.FullName.Substring(0, this.FullName.LastIndexOf(this.Name) - 1) + "." + child.Name;
            } else
            {
                child.FullName = this.FullName + "." + child.Name;
            }
            
            child.NestedArrays.ForEach(child.SetFullName);
            child.NestedObjects.ForEach(child.SetFullName);
        }
        /// <summary>
        /// Exception stops the add, Rewrite hands back the new field, and Skip keeps the existing
        /// one; any other strategy value throws.
        /// </summary>
        private void UniqueStrategyDecision(ref DataField existingField, DataField newField)
        {
            switch(this._uniqStrategy)
            {
                case UniqFieldNameStrategy.Exception:
                    throw new Exception(string.Format("The node with the name {0} already exists at that level", newField.Name));
                case UniqFieldNameStrategy.Rewrite:
                    existingField = newField;
                    break;
                case UniqFieldNameStrategy.Skip:
                    break;
                default:
                    throw new Exception("Unknown node uniq strategy");
            }
        }
        /// <summary>
        /// The alias is used only when it is not blank and differs from Name under a case-sensitive
        /// compare, giving for example Account.Name AS [Account Name].
        /// </summary>
        private string GetFieldNameWithAlias(string objectName, DataField df) 
        {
            if (!(string.IsNullOrWhiteSpace(df.Alias) || df.Alias == df.Name))
            {
                return $"{objectName}.{df.Name} AS [{df.Alias}]";
            } else
            {
                return $"{objectName}.{df.Name}";
            }
        }
    }
    /// <summary>
    /// Process-wide counter that GenKey increments before returning, so a fresh counter yields 1
    /// first, and after Reset the next key is 2.
    /// </summary>
    internal static class KeyGen
    {
        static int _counter = 0;
        public static int GenKey()
        {
            _counter++;
            return _counter;
        }
        public static void Reset()
        {
            _counter = 1;
        }
    }
}
