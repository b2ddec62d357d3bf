/*
 * Builds a DataRecord tree that describes a parsed query's objects and field types, and rewrites
 * query text. DataRecordFromParserResult describes the queried object through SfdcHelper and
 * recurses into each parent-to-child subquery. It hands dotted relationship fields to
 * DiscoverChildToParentFields, which descends one relationship level per recursive call, and adds
 * the remaining plain fields as direct fields whose Value and Metadata both hold the field's type.
 * GetPureFieldName is used throughout so that a field prefixed with its own object's name is
 * treated as unprefixed. The remaining methods are independent string or reader helpers.
 */
using Garvovex.Connectors.SFDC.Core;
using Garvovex.Connectors.SFDC.Core.Flattenizer;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;

namespace Garvovex.Connectors.SFDC.Utilities
{
    internal class Utilities
    {
		public static DataRecord DataRecordFromParserResult(SfdcHelper helper, SfdcQueryParserResult result, string objectName = null,
			Dictionary<string, Dictionary<string, string>> aliasDictionary = null)
		{
			// A subquery call passes the child sObject found through the relationship, because the
			// subquery's own ObjectName is a relationship name rather than an object that can be
			// described.
			objectName = objectName ?? result.ObjectName;
            var objDescription = helper.DescribeSObject(objectName);
            // The record is named after result.ObjectName, which for a subquery has already been
            // reset to the stripped relationship name, while fields are described against
            // objectName.
            var dr = new DataRecord(result.ObjectName);

            if (result.ParentToChildQueries.Any())
            {
                result.ParentToChildQueries.ForEach(parentToChildQuery =>
                {
                    // Called once per subquery; each subquery's record goes into the array this
                    // call returns.
                    var subQueryArray = dr.AddNestedArray("subQuery");
	                
                    string subQueryObjName = null;

					// Matches the relationship name case-insensitively after stripping a prefix
					// equal to the parent object's name; an unmatched name throws.
					var parentRelationship = objDescription.childRelationships.FirstOrDefault(cr => cr.relationshipName != null && string.Equals(cr.relationshipName.ToLower(), GetPureFieldName(parentToChildQuery.ObjectName, objDescription).ToLower()));

                    if (parentRelationship != null)
                    {
                        subQueryObjName = parentRelationship.childSObject;
                        parentToChildQuery.ObjectName = GetPureFieldName(parentToChildQuery.ObjectName, objDescription);
                    }
                    else
                    {
                        throw new Exception(LocalizationResources.Utilities_DataRecordFromParcerResult_Unknown_object_in_relation);
                    }

                    var parentToChildrecord = Utilities.DataRecordFromParserResult(helper, parentToChildQuery, subQueryObjName, aliasDictionary);

                    subQueryArray.AddNestedObject(parentToChildrecord);
                    
                });
            }
            // discover the fields of the related parent objects
            DiscoverChildToParentFields(helper, result.Fields, objDescription, dr, aliasDictionary);

            // Fields still dotted after prefix stripping were handled by
            // DiscoverChildToParentFields and are skipped here; a plain field missing from the
            // object throws with its name and the object's name.
            result.Fields.ForEach(rf =>
            {
	            //check if we're not trying to parse unfolded relationship
                if (!GetPureFieldName(rf, objDescription).Contains("."))
                {
                    // the field remains at the top level in the JSON structure - add the value and the metadata
                    var field = objDescription.fields.FirstOrDefault(of => string.Equals(of.name, GetPureFieldName(rf, objDescription), StringComparison.InvariantCultureIgnoreCase));

                    if (field != null)
                    {
                        var value = field.type.ToString();
                        var fieldName = GetPureFieldName(rf, objDescription);
                        // The alias is looked up under objectName, so inside a subquery it is
                        // keyed by the child sObject, not the relationship name.
                        var alias = GetAlias(objectName, fieldName, aliasDictionary);
                        dr.AddDirectField(new DataField() { Name = field.name, Value = value, Metadata = value, Alias = alias });
                    }
                    else
                    {
                        throw new Exception(string.Format(LocalizationResources.Utilities_DataRecordFromParcerResult_Field__0__not_found_in_the_object__1_, GetPureFieldName(rf, objDescription), objDescription.name));
                    }
                }
            });
            return dr;
        }

		private static string GetAlias(string objectName, string fieldName, Dictionary<string, Dictionary<string, string>> aliasDictionary)
		{
			// Falls back to the field name itself when there is no dictionary or no entry; the
			// object-name comparison is case-sensitive.
			if (aliasDictionary != null
			    && aliasDictionary.Any(x => x.Key == objectName && x.Value.ContainsKey(fieldName)))
			{
				return aliasDictionary[objectName][fieldName];
			}
			return fieldName;
		}

		private static string GetPureFieldName(string fieldName, DescribeSObjectResult objDescription)
		{
			// Only the first segment is compared, ignoring case and surrounding spaces. On
			// Account, "Account.Owner.Name" becomes "Owner.Name", while "Owner.Name" and
			// "Contact.Name" stay as they are.
			return fieldName.Contains(".") 
				 && string.Equals(fieldName.Split('.')[0].Trim(), objDescription.name, StringComparison.OrdinalIgnoreCase) 
                ? fieldName.Substring(fieldName.IndexOf('.') + 1) : fieldName;
		}

		private static void DiscoverChildToParentFields(SfdcHelper helper, IEnumerable<string> fields, DescribeSObjectResult objDescription,
			DataRecord dr, Dictionary<string, Dictionary<string, string>> aliasDictionary = null)
		{
			// Groups dotted fields by their first segment, so "Parent.Name" and
			// "Parent.Owner.Name" share one nested object named "Parent".
			fields
				.Select(rf => GetPureFieldName(rf, objDescription))
				.Where(rf => rf.Contains("."))
				.Select(rf => new { relationName = rf.Split('.')[0], fullName = rf })
				.GroupBy(ro => ro.relationName)
				.ToList()
				.ForEach(x =>
					{
						var relationObject = dr.AddNestedObject(x.Key);
						var deeperFields = new List<string>();
						DescribeSObjectResult relatedToObject = null;
						x.ToList().ForEach(field =>
							{
								// child to parent lookup - actually discover the field inside using the describeObject method
								var relatedTo = objDescription.fields.FirstOrDefault(of => of.relationshipName != null && of.relationshipName.ToLower() == x.Key.ToLower());
								// The relationship lookup depends only on the group key, and an
								// unknown relationship name throws naming the current object.
								if (relatedTo != null)
								{
                                    // Only the first referenced type of a lookup is described, and
                                    // it is described again for each field in the group.
                                    relatedToObject = helper.DescribeSObject(relatedTo.referenceTo[0]);
                                    // Condition added to cover lookup to more than 1 level deep
                                    if (field.fullName.Split('.').Length > 2)
                                    {
                                        // "Parent.Owner.Name" passes "Owner.Name" to the next
                                        // level, which adds its nested object under this
                                        // relationship's object.
                                        deeperFields.Add(field.fullName.Substring(field.fullName.IndexOf(".", StringComparison.Ordinal) + 1));
                                    }
                                    else
                                    {
                                        // For a two-part name such as "Parent.Name" this leaves
                                        // "Name", matched case-insensitively against the related
                                        // object's fields.
                                        var finalFieldName = field.fullName.Substring(field.fullName.IndexOf(".", StringComparison.Ordinal) + 1);
                                        var resultField = relatedToObject.fields.FirstOrDefault(nof => nof.name.ToLower() == finalFieldName.ToLower());
                                        if (resultField != null)
                                        {
                                            var alias = GetAlias(relatedToObject.name, resultField.name, aliasDictionary);
                                            relationObject.AddDirectField(new DataField { Name = resultField.name, Metadata = resultField.type, Value = resultField.type, Alias = alias });
                                        }
                                        else
                                        {
                                            throw new Exception(string.Format(LocalizationResources.Utilities_DataRecordFromParcerResult_Field__0__not_found_in_the_object__1_, finalFieldName, relatedToObject.name));
                                        }
                                    }
								}
								else
								{
									throw new Exception(string.Format(LocalizationResources.Utilities_DataRecordFromParcerResult_Field__0__not_found_in_the_object__1_, x.Key, objDescription.name));
								}


							});
						// The deeper call gets the related object's description and this
						// relation's nested object, so "Parent.Owner.Name" yields Parent, then
						// Owner, then Name. Because null is passed, fields below the first level
						// keep their own names as aliases.
						if (deeperFields.Count > 0)
						{
							// recursively call this method until there s nothing to get from this path - objDescription is the new level sObject - a result of a relation
							DiscoverChildToParentFields(helper, deeperFields, relatedToObject, relationObject, null);
						}
					});

        }


		/// <summary>
		/// processes the star field
		/// </summary>
		public static string ProcessStarField(SfdcQueryParserResult result, string query, SfdcHelper helper)
		{
			// Only a field exactly equal to "*" triggers expansion into every field the object
			// describes. With a WHERE clause the tail is not appended, because WhereClause already
			// holds everything after WHERE.
			if (result.Fields.Any(f => string.Equals(f, "*")))
			{
				// describe the object and fill up the fields
				result.Fields.Clear();
				helper.DescribeSObject(result.ObjectName).fields.ToList().ForEach(oField => result.Fields.Add(oField.name));
				query = string.IsNullOrWhiteSpace(result.WhereClause)
					? string.Format("SELECT {0} FROM {1} {2}", string.Join(",", result.Fields), result.ObjectName, result.QueryTail)
					: string.Format("SELECT {0} FROM {1} WHERE {2}", string.Join(",", result.Fields), result.ObjectName, result.WhereClause);
			}

			return query;
		}

		public static string ReplaceDates(string query)
		{
			string[] sqlFormats = { "yyyy-MM-dd HH:mm:ss" };
			// Each "yyyy-MM-dd HH:mm:ss" literal is rewritten as "yyyy-MM-ddTHH:mm:ssZ". The time
			// is copied as is with a Z appended, not converted; a match that isn't a real date,
			// such as month 13, stays unchanged.
			var regex = new Regex(@"\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}");
			return regex.Replace(query, match =>
			{
				return DateTime.TryParseExact(match.Value, sqlFormats, new CultureInfo("en-US"), DateTimeStyles.None, out var cDate)
					? cDate.ToString("yyyy-MM-ddTHH:mm:ssZ")
					: match.Value;
			});
		}

        /// <summary>
        /// Escape single quote before passing it to SFDC.  Only escape if there are no more than 2 in a row.
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static string ConvertSfdcToQvSelectStmt(string query)
        {
            // Within each quoted literal, doubled quotes become backslash-escaped ones while the
            // outer quotes stay: 'it''s' becomes 'it\'s'.
            query = Regex.Replace(query, @"'((''|[^'])*)'",
                delegate (Match match)
                {
                    return "'" + match.Groups[1].Value.Replace("''", "\\'") + "'";
                });
            return query;
        }
		
        public static XmlTextReader SetupXmlReader(StreamReader sr)
        {
	        // With no resolver and DTDs ignored, the reader fetches no external resources while
	        // loading response XML.
	        return new XmlTextReader(sr) {XmlResolver = null, DtdProcessing = DtdProcessing.Ignore};
		}
    }
}
