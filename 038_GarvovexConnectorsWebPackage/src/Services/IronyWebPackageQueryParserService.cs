using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Irony;
using Irony.Parsing;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.WebPackage.Services
{
    /// <summary>
    /// Implements IQueryParserService using the Irony library to parse a SELECT statement.
    /// </summary>
    public class IronyWebPackageQueryParserService : IQueryParserService
    {
        private readonly IQwcLogger _logger;

        public IronyWebPackageQueryParserService(IQwcLogger logger)
        {
            _logger = logger;
        }

        public SourceQueryDescriptor Parse(ISourceConnection sourceConnection, string query, EngineCallContext engineCallContext, GetTableMetadataParameters tableMetadataParameters = null)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            // Create parser using the embedded Irony grammar.
            var parser = new Parser(new LanguageData(new SelectGrammar()));
            // A new parser and grammar are built on every call, so no parser state is shared
            // between queries.
            ParseTree parsedTree = parser.Parse(query);

            // Check for parse errors. First, print the messages.
            if (parsedTree.HasErrors())
            {
                string exMessage = "Could not parse SELECT statement.";

                StringBuilder message = new StringBuilder();
                // Only the first parser message is reported, even if Irony found several errors.
                LogMessage errorMsg = parsedTree.ParserMessages.First();
                message.AppendLine();
                message.Append(errorMsg.Message);

                // Append some useful info to the message, such as the line containing the error.
                // If the error location is invalid, the hint will be empty.
                string hint = GetErrorHint(query, errorMsg.Location.Line, errorMsg.Location.Column, engineCallContext);
                if (!string.IsNullOrEmpty(hint))
                {
                    message.AppendLine();
                    message.AppendLine();
                    message.AppendLine("The error occurred here:");
                    message.Append(hint);
                }

                var exDetails = message.ToString();

                throw new QueryParseException(exMessage, exDetails);
            }

            // This guards against a tree that is not fully parsed but reports no errors, so later
            // node lookups never run on a partial tree.
            if (parsedTree.Status != ParseTreeStatus.Parsed)
            {
                // Should only get a non-success status if there are also parse errors.
                throw new QueryParseException("Could not parse SELECT statement.", $"Parse status was {parsedTree.Status}");
            }

            // Find the target table.
            string tableName = GetTableName(parsedTree.Root);

            // Determine if query uses star syntax (select * from x) or if specific columns were given.
            // With star syntax, the parse tree doesn't give us the specific column names.
            bool isStarSyntax = IsStarSyntax(parsedTree.Root);

            // Get list of selected field names.
            var selectedFields = new List<FieldInfo>();
            // With star syntax the field list is left empty, and the descriptor is told through
            // the isStarSyntax flag instead.
            if (!isStarSyntax)
            {
                foreach (string fieldName in GetFieldNames(parsedTree.Root))
                {
                    selectedFields.Add(new FieldInfo(fieldName, tableName, null, null));
                }
            }

            // Parse WITH PROPERTIES ( name1='value1', name2='value2',...).
            IEnumerable<KeyValuePair<string, string>> propertiesList = GetWithProperties(parsedTree.Root);

            // keep empty parameters for now, we will collect from Properties when needed in Query commands of connector itself
            var sqlParameters = new List<string>();
            var properties = new List<Property>();
            foreach (var property in propertiesList)
            {
                // Property values are passed on exactly as the parser returns them, and an empty
                // assignment becomes an empty string.
                properties.Add(new Property(property.Key, null)
                {
                    Value = property.Value
                });
            }

            // Create a SourceQueryDescriptor to hold using the query results.
            return SourceQueryDescriptor.CreateSingleTableDescriptor(query, tableName, selectedFields.ToArray(), sqlParameters, properties, isStarSyntax, true);
        }

        /// <summary>
        /// Returns an empty string rather than throwing, so building a hint never hides the
        /// original parse error.
        /// </summary>
        public string GetErrorHint(string query, int line, int column, EngineCallContext engineCallContext)
        {
            string hint = string.Empty;
            try
            {
                // The query is split only on Environment.NewLine, so on Windows a query using bare
                // "\n" stays one line and line numbers may not match.
                string[] lines = query.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                // Irony line numbers are zero-based and index the array directly; a line past the
                // end only logs a warning.
                if (line >= lines.Length)
                {
                    _logger.Warn(this, string.Format("Invalid line number while getting error hint: line={0}, length={1}", line, lines.Length), engineCallContext.ToAdditionalInfo());
                }
                else
                {
                    hint = lines[line];

                    // For some reason, e.g. unclosed quote or comment, the reported line (from Irony ParserMessage)
                    // shows up as the last line in the input, so add two lines to cover this case.
                    if (line > 0 && column == 0)
                    {
                        hint = lines[line - 1] + Environment.NewLine + hint;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(this, string.Format("Exception while getting error hint: {0}", ex), engineCallContext.ToAdditionalInfo());
            }

            return hint;
        }

        /// <summary>
        /// Get the target table.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private static string GetTableName(ParseTreeNode node)
        {
            // Throws NullReferenceException if there is no fromClause/table node, but the grammar
            // always requires one on a successful parse.
            ParseTreeNode tableNode = FindNodeByName(node, CreatNodeNamePath("fromClause", SelectGrammar.TableName));
            return tableNode.Token.ValueString;
        }

        /// <summary>
        /// True if query uses star syntax, e.g. SELECT * FROM <table>
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private static bool IsStarSyntax(ParseTreeNode node)
        {
            // Matches the literal "*" child of fieldList, which appears only for SELECT *.
            ParseTreeNode starNode = FindNodeByName(node, CreatNodeNamePath("fieldList", "*"));
            return starNode != null;
        }

        /// <summary>
        /// Get the list of selected field names
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private static IEnumerable<string> GetFieldNames(ParseTreeNode node)
        {
            // fieldItemList: can have one or more
            ParseTreeNode fieldItemList = FindNodeByName(node, CreatNodeNamePath("fieldList", "fieldItemList"));
            var fieldNames = new List<string>();
            if (fieldItemList != null)
            {
                foreach (ParseTreeNode childNode in fieldItemList.ChildNodes)
                {
                    // fieldItem contains only fieldName.
                    ParseTreeNode fieldNameNode = FindNodeByName(childNode, CreatNodeNamePath(SelectGrammar.FieldName));
                    if (fieldNameNode != null)
                    {
                        string fieldName = fieldNameNode.Token.ValueString;
                        fieldNames.Add(fieldName);
                    }
                }
            }

            return fieldNames;
        }

        /// <summary>
        /// Get the WITH PROPERTIES name/value pairs
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private static IEnumerable<KeyValuePair<string, string>> GetWithProperties(ParseTreeNode node)
        {
            // Normal result for each property:
            //  childNodes[0] = field name
            //  childNodes[1] = "="
            //  childNodes[2] = field value or nothing

            ParseTreeNode targetNode = FindNodeByName(node, CreatNodeNamePath("withPropertiesStmt", "withPropertiesList"));
            var properties = new List<KeyValuePair<string, string>>();
            if (targetNode != null)
            {
                foreach (ParseTreeNode childNode in targetNode.ChildNodes)
                {
                    // The child count tells an empty slot (0), "name=" with no value (2) and
                    // "name='value'" (3) apart.
                    switch (childNode.ChildNodes.Count)
                    {
                        case 2:
                            // Example: "MyProperty=''"
                            //   childNodes[0] = field name
                            //   childNodes[1] = "="
                            string key1 = childNode.ChildNodes[0].Token.ValueString;
                            string value1 = string.Empty;
                            properties.Add(new KeyValuePair<string, string>(key1, value1));
                            break;
                        case 3:
                            // Example: "MyProperty='MyValue'"
                            //   childNodes[0] = field name
                            //   childNodes[1] = "="
                            //   childNodes[2] = field value
                            string key = childNode.ChildNodes[0].Token.ValueString;
                            string value = childNode.ChildNodes[2].Token.ValueString;
                            properties.Add(new KeyValuePair<string, string>(key, value));
                            break;
                        case 0:
                            // This is ok; the withPropertiesList node includes an empty item.
                            break;
                        default:
                            // Any other shape is rejected rather than guessed at.
                            throw new QueryParseException("Invalid WITH PROPERTIES name/value pair.", String.Empty);
                    }
                }
            }

            return properties;
        }

        /// <summary>
        /// Given a node and a stack of names describing the node path, return the first node matching the names stack.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="nodeNames"></param>
        /// <returns></returns>
        private static ParseTreeNode FindNodeByName(ParseTreeNode node, Stack<string> nodeNames)
        {
            // Iterates the subtree, looking for an exact match to the node name(s).
            string currentNodeName = nodeNames.Pop();
            // Only direct children are compared at each level; the search does not descend into
            // nodes whose names do not match.
            foreach (ParseTreeNode childNode in node.ChildNodes)
            {
                if (childNode.Term.Name == currentNodeName)
                {
                    if (nodeNames.Count == 0)
                    {
                        return childNode;
                    }
                    else
                    {
                        return FindNodeByName(childNode, nodeNames);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Return a (reversed!) stack containing the given node names.
        /// </summary>
        /// <param name="nodeNames"></param>
        /// <returns></returns>
        private static Stack<string> CreatNodeNamePath(params string[] nodeNames)
        {
            // The order of string params is how we think of the hierarchy of terms in the grammar,
            // e.g. "fieldList", "include", which means there is a node "fieldList" that in turn has a node "include".
            // But it's easier and more efficient to parse from the deepest level: so reverse the order of the names.
            var reversedNames = nodeNames.ToList();
            reversedNames.Reverse();
            return new Stack<string>(reversedNames);
        }

        /// <summary>
        /// Print debug information for the given parse tree.
        /// </summary>
        /// <param name="node">Node to print. Initially, the root.</param>
        /// <param name="depth">Recusion level, used to indent the output for each level.</param>
        [System.Diagnostics.Conditional("DEBUG")]
        private static void PrintNodes(ParseTreeNode node, int depth = 0)
        {
            if (node == null)
            {
                return;
            }
            for (int i = 0; i < depth; i++)
            {
            }
            var token = node.Token;
            depth = depth + 1;
            foreach (ParseTreeNode childNode in node.ChildNodes)
            {
            }
        }
    }
}
