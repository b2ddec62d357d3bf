using System;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Connectors.SDK.Common.Exceptions;
using System.Text.RegularExpressions;

namespace Garvovex.Connectors.SFDC.Utilities
{
    /// <summary>
    /// Splits a query into object name, fields, filter text, the tail after the object name and
    /// nested child subqueries.
    /// </summary>
    public class SfdcQueryParser
    {
        private readonly string _query;

        /// <summary>
        /// Line breaks and tabs become spaces, so searches for " WHERE " and " FROM " also match
        /// keywords that started a new line.
        /// </summary>
        public SfdcQueryParser(string query)
        {
            _query = query;
            // new lines and tabs cause problems - remove them
            while (_query.Contains('\n'))
                _query = query.Replace('\n', ' ');
            while (_query.Contains('\r'))
                _query = _query.Replace('\r', ' ');
            while (_query.Contains('\t'))
                _query = _query.Replace('\t', ' ');
		}

        /// <summary>
        /// Any failure while parsing, including index errors from malformed text, is rethrown
        /// wrapped as an invalid-query error.
        /// </summary>
        public SfdcQueryParserResult Parse()
        {
            try
            {
                return Parse(_query);
            }
            catch (Exception exception)
            {
                throw InvalidConnectAndSelectException.Wrap(exception, InvalidConnectAndSelectReason.InvalidQuery);
            }
        }

        public string Query
        {
            get { return _query; }
        }

		/// <summary>
		/// Recursive: each child subquery found in the select list is parsed by this same method.
		/// </summary>
		private SfdcQueryParserResult Parse(string query)
		{
            var result = new SfdcQueryParserResult();
            result.Fields = new List<string>();

            // Keywords are searched in an upper-cased copy, but pieces are cut from the original
            // so names and values keep their case.
            var queryUpper = query.ToUpper();

            //check for aggregate functions
            var aggregateRegex = new Regex(@"\b(COUNT|SUM|AVG|COUNT_DISTINCT|MIN|MAX)\s*\(\s*\w*\s*\)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (aggregateRegex.IsMatch(queryUpper))
                throw new Exception(LocalizationResources.SfdcQueryParser_Parse_Aggregate_functions_are_not_supported_by_the_connector_);

            // check for WITH, ORDER BY, GROUP BY, FOR, OFFSET or LIMIT - otherwise pkchunking is enabled
            var match = Regex.Match(queryUpper, @"\b(WITH|GROUP BY|ORDER|LIMIT|OFFSET|FOR)\b", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Any of these clauses turns PK chunking off; the flag starts as true in the result.
            if (match.Success)
            {
                result.IsPkChunkingCompatible = false;
            }

            var whereClause = string.Empty;
            var objectName = string.Empty;
            var fields = string.Empty;
            var queryTail = string.Empty;

            // seek for the WHERE clause
            var whereIndex = IndexOfOutsideParentheses(queryUpper, " WHERE ");
            if (whereIndex >= 0)
            {
                // Everything after the first top-level " WHERE " becomes the filter, including any ORDER BY
                // or LIMIT after it, and the query keeps only the part before it.
                whereClause = query.Substring(whereIndex + " WHERE ".Length);
                query = query.Substring(0, whereIndex);
                // Upper-cased again so later index searches line up with the shortened query.
                queryUpper = query.ToUpper();

                result.WhereClause = whereClause;
            }

            //relationship queries with a polymorphic key are not supported
            match = Regex.Match(queryUpper, @"\b(TYPEOF|Owner|Who|What)\b", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // This runs only on the part before WHERE, so these words inside a filter do not
            // trigger it. Matching is whole-word and ignores case.
            if (match.Success)
                throw new Exception(LocalizationResources.SfdcQueryParser_Parse_Relationship_queries_with_polymorphic_key_is_not_supported);


            var objectNameSelectIndexUpper = queryUpper.IndexOf("SELECT ", StringComparison.Ordinal);
            var objectNameSelectIndexUpperLength = "SELECT ".Length;

            // LastIndexOf picks the outer FROM and skips the FROM keywords of child subqueries
            // earlier in the select list.
            var objectNameFromIndex = queryUpper.LastIndexOf(" FROM ", StringComparison.Ordinal);
            var objectNameFromIndexLength = " FROM ".Length;

            // The object name is the first space-separated word after FROM. For example, "SELECT
            // Id FROM Account LIMIT 5" gives "Account" and the tail "LIMIT 5".
            objectName = (query.Substring(objectNameFromIndex + objectNameFromIndexLength)).Trim().Split(' ')[0];
            queryTail = String.Join(" ", query.Substring(objectNameFromIndex + objectNameFromIndexLength).Trim().Split(' ').Skip(1).ToArray());

            result.QueryTail = queryTail;

            // The fields text lies between "SELECT " and " FROM ". If either keyword is missing, a
            // negative index makes Substring throw, and Parse() wraps that error.
            fields = query.Substring((objectNameSelectIndexUpper + objectNameSelectIndexUpperLength), objectNameFromIndex - objectNameSelectIndexUpper - objectNameSelectIndexUpperLength);

            // Splitting the fields between "select" and "from" on ',' would break when subqueries are included,
            // so the subqueries are separated from the fields section before the fields are split.

            if (fields.Contains("("))
            {
                // The span runs from the first '(' to the last ')' and holds every subquery.
                var fieldsStartIndex = fields.IndexOf("(", StringComparison.Ordinal);
                var fieldsEndIndex = fields.LastIndexOf(")", StringComparison.Ordinal);

                var fieldsWithoutSubQueries = fields;
                var stringWithSubQueries = fields.Substring(fieldsStartIndex, fieldsEndIndex - fieldsStartIndex + 1);


                var counter = 0;
                var position = 0; //current position of a char in a string
                var firstBrace = 0; //position of the first left brace '(' in a subquery

                //collection containing raw subquery strings
                var subQueries = new List<string>();

                // The loop iterates through the characters of the subqueries. A left brace '(' increments the counter and,
                // at the outermost level, remembers the position of the subquery start. A right brace ')' decrements the counter.
                // When the counter reaches 0 the outermost subquery is complete and is added to the collection of subquery strings.
                stringWithSubQueries.ToCharArray().ToList().ForEach(c =>
                {

                    if (c == '(' || c == ')')
                    {
                        if (c == '(')
                        {
                            // Only an outermost '(' records a start, so nested parentheses stay
                            // inside one subquery string.
                            if (counter == 0) firstBrace = position;
                            counter++;
                        }
                        else if (c == ')')
                        {
                            counter--;
                        }

                        if (counter == 0)
                        {
                            // The braces themselves are left out, so "(SELECT Id FROM Contacts)"
                            // yields "SELECT Id FROM Contacts".
                            var subQuery = stringWithSubQueries.Substring(firstBrace + 1, position - firstBrace - 1);
                            subQueries.Add(subQuery);
                        }
                    }
                    position++;
                });

                // Cutting out the subqueries leaves empty separators. Dropping empty entries turns
                // "Id, , Name, " into "Id, Name".
                foreach (var s in subQueries)
                    fieldsWithoutSubQueries = fieldsWithoutSubQueries.Remove(fieldsWithoutSubQueries.IndexOf("(" + s + ")", StringComparison.Ordinal), s.Length + 2);
                fields = string.Join(",", fieldsWithoutSubQueries.Split(',').Where(f => f.Trim().Length > 0).ToArray());


                // the subQueries collection contains the raw subquery strings, the fields string contains the fields
                // selected from the entry object
                subQueries.ForEach(s => result.ParentToChildQueries.Add(Parse(s)));

            }
            else
            {
                fields = fields.Trim();
            }

            // Consecutive commas or an empty fields string produce empty entries, which are kept.
            fields.Split(',').ToList().ForEach(s => result.Fields.Add(s.Trim()));

            result.ObjectName = objectName;
            // The normalised top-level query text is stored, and child results carry it too.
            result.Query = _query;

            return result;
		}

        private static int IndexOfOutsideParentheses(string text, string value)
        {
            var depth = 0;
            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] == '(') depth++;
                else if (text[i] == ')') depth--;
                else if (depth == 0 && string.CompareOrdinal(text, i, value, 0, value.Length) == 0) return i;
            }
            return -1;
        }


    }

    public class SfdcQueryParserResult {
		public string Query = string.Empty;
		public string ObjectName = string.Empty;
		public string WhereClause = string.Empty;
		public bool IsPkChunkingCompatible = true;
        public List<string> Fields = new List<string>();
        public readonly List<SfdcQueryParserResult> ParentToChildQueries = new List<SfdcQueryParserResult>();
        public string QueryTail = string.Empty;

        /// <summary>
        /// Counts dotted names, which are fields reached through a parent relationship.
        /// </summary>
        public int ChildToParentFieldsCount
        {
            get { return Fields.Count(x => x.Contains(".")); }
        }
    }
}
