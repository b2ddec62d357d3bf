/*
 * Holds a connector's table definitions keyed by name and answers questions about the parameters
 * attached to them. Lookups walk each top-level table and then its linked tables, so a linked
 * table is found by name the same way as a top-level one. Validating a request runs every
 * parameter set of the requested table under one lock. It also resets parameters that this table
 * does not use and raises all collected errors together. GetQueryStringParameters turns a table's
 * simple parameter values into query entries, and OAuth parameters add their own entries.
 */
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Collections.Specialized;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters { 
	public class TableSet {
		/// <summary>
		/// Returns false when no table, top-level or linked, has this name; otherwise returns true
		/// if any of the table's parameter entries refers to param.
		/// </summary>
		public bool ContainsTableAndParameter(string tableName, ParameterBase param) {
			TableDefinition def = FindInTopLevelOrLinked(tableName);
			if (def == null) {
				return false;
			}
			return def.Parameters.Count(a => a.Parameter == param) > 0;
		}
		/// <summary>
		/// Yields each top-level table and then its direct linked tables, one level deep. The links
		/// of a linked table are not visited, and a table that is both top-level and linked comes
		/// out twice.
		/// </summary>
		public IEnumerable<TableDefinition> TablesAndLinkedTables {
			get {
				foreach (string tableName in _tables.Keys) {
					TableDefinition def = _tables[tableName];
					yield return def;
					foreach (TableDefinition tableDefinition in def.LinkedTables) {
						yield return tableDefinition;
					}
				}
			}
		}
		/// <summary>
		/// Returns the first case-sensitive name match, checking a top-level table before the
		/// tables linked to it.
		/// </summary>
		public TableDefinition FindInTopLevelOrLinked(string tableName) {
			return TablesAndLinkedTables.FirstOrDefault(t => t.Name == tableName);
		}
		internal TableSet(FileSystemAccess fileSystemAccess, IEncryptor paramEncryptor) {
			_fileSystemAccess = fileSystemAccess;
			_paramEncryptor = paramEncryptor;
		}
		public TableDefinition AddTableDefinition(TableDefinition def) {
			// Dictionary.Add throws ArgumentException when a table with the same name already
			// exists, so each name can be added only once.
			_tables.Add(def.Name, def);
			return def;
		}
		public TableDefinition AddTableDefinition(string name) {
			return AddTableDefinition(name, name);
		}
		public TableDefinition AddTableDefinition(string name, string friendlyName) {
			TableDefinition def = new TableDefinition(name, friendlyName);
			_tables.Add(name, def);
			return def;
		}
		public IEnumerable<ParameterOnTable> GetAllParametersOnTable() {
			foreach (TableDefinition tableDef in TablesAndLinkedTables) {
				foreach (ParameterSet parameterSet in tableDef.ParameterSets) {
					foreach (ParameterBase parameterBase in parameterSet.Parameters) {
						// Yields one entry per parameter per set per table, so a parameter shared
						// by several sets or tables appears several times; Mandatory is true only
						// for MustContain sets.
						yield return new ParameterOnTable() { Parameter = parameterBase, Table = tableDef, Mandatory = parameterSet is MustContain };		
					}
				}
			}
		}
		public IEnumerable<ParameterBase> GetAllParameters() {
			// Keeps first-seen order and drops repeats found by List.Contains, so a parameter
			// shared between tables is yielded once.
			List<ParameterBase> alreadyReturned = new List<ParameterBase>();
			foreach (TableDefinition tableDef in TablesAndLinkedTables) {
				foreach (ParameterSet parameterSet in tableDef.ParameterSets) {
					foreach (ParameterBase parameterBase in parameterSet.Parameters) {
						if (!alreadyReturned.Contains(parameterBase)) {
							alreadyReturned.Add(parameterBase);
							yield return parameterBase;
						}
					}
				}
			}
		}
		public bool ValidateParameterCurrentValuesThreadSafe(RequestPackage requestPackage) {
			// Only validates, but parameters outside the table still have their current values
			// reset.
			lock (_lock) {
				return ValidateAndUpdateParameterCurrentValues(requestPackage);
			}
		}
		public bool ValidateAndUpdateParameterCurrentValuesThreadSafe(RequestPackage requestPackage, Action updateInputs) {
			lock (_lock) {
				// updateInputs runs inside the lock and only after every set has passed; on a
				// validation failure the aggregate exception leaves the lock and updateInputs is
				// not called.
				if (ValidateAndUpdateParameterCurrentValues(requestPackage, updateCurrentValues: true)) {
					updateInputs();
					return true;
				}
				return false;
			}
		}
		private bool ValidateAndUpdateParameterCurrentValues(RequestPackage requestPackage, bool updateCurrentValues = false) {
			string tableName = requestPackage.TableName;
			TableDefinition tableDef = FindInTopLevelOrLinked(tableName);
			if (tableDef == null) {
				return false;
			}
			// Starts from every distinct parameter of every table and removes the ones this
			// table's sets use, leaving only those to reset.
			List<ParameterBase> unusedParams = GetAllParameters().ToList();
			List<APIConnectorInvalidParameterException> exceptions = new List<APIConnectorInvalidParameterException>();
			foreach (var paramSet in tableDef.ParameterSets) {
				unusedParams = unusedParams.Except(paramSet.Parameters).ToList();
				// Each set adds its failures to exceptions instead of throwing, so one request
				// reports all invalid parameters at once.
				paramSet.ValidateAndUpdateCurrentValues(requestPackage, _paramEncryptor, _fileSystemAccess, updateCurrentValues, exceptions);
			}

			// Runs before the throw below, so unused parameters are reset even when this request
			// fails.
			foreach (ParameterBase param in unusedParams) {
				param.ResetCurrentValue();
			}
			if (exceptions.Any()) {
				throw new APIConnectorAggregateInvalidParameterException(this, exceptions);
			}
			return true;
		}
		private readonly IEncryptor _paramEncryptor;
		private readonly FileSystemAccess _fileSystemAccess;
		private readonly IDictionary<string, TableDefinition> _tables = new Dictionary<string, TableDefinition>();
		/// <summary>
		/// Shared by both thread-safe entry points, so two validations on this set do not
		/// interleave their updates and resets.
		/// </summary>
		private readonly object _lock = new object();
		public NameValueCollection GetQueryStringParameters(string tableName) {
			NameValueCollection output = new NameValueCollection();
			TableDefinition def = FindInTopLevelOrLinked(tableName);
			if (def == null) {
				// An unknown table gives an empty collection rather than an error.
				return output;
			}
			foreach (ParameterSet parameterSet in def.ParameterSets) {
				foreach (ParameterBase parameterBase in parameterSet.Parameters) {
					if (parameterBase is ParameterSimple) {
						ParameterSimple param = parameterBase as ParameterSimple;
						var mode = param.ParameterMode;
						string value = param.GetValueFromContext(eEnvironment.WebUserInterface, false, null);
						// TrySettingsOnly parameters are never added to the query string, whatever
						// their value.
						if (mode != eInputParameterMode.TrySettingsOnly) {
							if (!String.IsNullOrEmpty(value)) {
								switch (param.AdditionalUrlParameterMode) {
									case eIncludeInAdditionalUrlParametersMode.DontInclude:
										continue;
									case eIncludeInAdditionalUrlParametersMode.OnlyIncludeIfNotDefault:
										// Example: with OnlyIncludeIfNotDefault and a DefaultValue
										// of "10", a value of "10" is left out and "11" is added.
										if (value == param.DefaultValue) {
											continue;
										}
										break;
								}
								if (param.Encrypted) {
									// Decryption serves only as a check: an empty result skips the
									// parameter, and otherwise the value as read, not the
									// decrypted text, is added.
									string encryptedValue = _paramEncryptor.Decrypt(value);
									if (String.IsNullOrEmpty(encryptedValue)) {
										continue;
									}
								} else if (param.Type == eInputParameterType.XML) {
									try {
										// Reparsing and writing OuterXml normalizes the XML; if
										// parsing fails, the original text is kept.
										XmlDocument xmlDocument = Helpers.Xml.CreateSafeXmlDocument();
										xmlDocument.LoadXml(value);
										value = xmlDocument.OuterXml;
									} catch (Exception) {
									}
								}
								output.Add(param.Key, value);
							} else {
								// An empty mandatory parameter still gets a key with an empty
								// value, unless it is marked DontInclude.
								if (parameterSet is MustContain && param.AdditionalUrlParameterMode != eIncludeInAdditionalUrlParametersMode.DontInclude) {
									output.Add(param.Key, "");
								}
							}
						}
					} else if (parameterBase is ParameterOAuth) {
						ParameterOAuth oAuth = parameterBase as ParameterOAuth;
						oAuth?.AddParametersToUrl(output);
					}
				}
			}
			return output;
		}
	}
}
