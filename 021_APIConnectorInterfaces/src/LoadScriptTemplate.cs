/*
 * Generates a data load script for one connector table, along with the URL it reads from, and
 * renders the script as HTML or plain text. CreateLoadScriptTemplate gets the field list from
 * getFields. It writes the script with neutral markers ([NL], [KEYWORD], [TAB]) and a {LOAD_URL}
 * placeholder, then stores the text with a StructuredLoadUrl. AsHtml and AsPlainText translate the
 * markers and fill the placeholder later, so one stored template serves both outputs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;

namespace APIConnectorInterfaces
{
    public class LoadScriptTemplate
    {
        private readonly string _HTTPLoadTemplate;

        public readonly StructuredLoadUrl LoadUrl;

        /// <summary>
        /// Returns one Field per column, in input order. Each is followed directly by any extra
        /// fields the provider supplies for that column.
        /// </summary>
        private static IList<Field> getFields(string tableName, string[] columnNames, string qualifier, IAPIConnector provider, bool useColumnHeaders)
        {
            // fieldIndex numbers the fields without headers as "@1", "@2" and so on.
            var fieldIndex = 1;
            var fields = new List<Field>();
            foreach (var columnNameRaw in columnNames)
            {
                var field = new Field
                { IsAdditional = false };
                fields.Add(field);

                var columnName = columnNameRaw;
                // A name with a space or hyphen is bracketed, e.g. order date becomes [order
                // date]. This bracketed form becomes the field name and is also what the provider
                // receives.
                if (columnName.Contains(" ") || columnName.Contains("-"))
                {
                    columnName = "[" + columnName + "]";
                }

                if (useColumnHeaders)
                {
                    field.Name = columnName;
                }
                else
                {
                    // Without headers, fields are referenced by position, e.g. the third column is
                    // @3. Additional fields do not advance the counter.
                    field.Name = "@" + fieldIndex++;
                }

                if (string.IsNullOrEmpty(qualifier) == false)
                {
                    // The alias uses the raw column name. Example: qualifier "Orders." and column
                    // "ship-date" give "Orders.ship-date", which is then bracketed as
                    // [Orders.ship-date].
                    var alias = qualifier + columnNameRaw;
                    
                    if (alias.Contains(" ") || alias.Contains("-") || alias.Contains(":"))
					{
						// Square brackets inside the alias become parentheses so they don't end
						// the surrounding brackets early.
						alias = alias.Replace("[", "(").Replace("]", ")");
						alias = "[" + alias + "]";
					}
                    
                    field.Alias = alias;
                }
                else if (useColumnHeaders == false)
                {
                    // With no qualifier and no headers, the raw column name becomes the alias, so
                    // the positional @n field is loaded under a readable name.
                    var newField = columnNameRaw;
                    if (newField.Contains(" ") || newField.Contains("-"))
                    {
                        newField = "[" + newField + "]";
                    }

                    field.Alias = newField;
                }

                // Only providers implementing IAddAdditionalScriptBasedFields contribute here; any
                // other provider yields null and adds nothing. Additional fields get no alias.
                var additional = (provider as IAddAdditionalScriptBasedFields)?.GetAdditionalFields(tableName, columnName, qualifier);
                if (additional != null)
                {
                    foreach (var add in additional)
                    {
                        fields.Add(new Field
                        { Name = add, IsAdditional = true });
                    }
                }
            }

            return fields;
        }


        /// <summary>
        /// Throws APIConnectorException for any format other than tab-separated, HTML table or QVX.
        /// </summary>
        public static LoadScriptTemplate CreateLoadScriptTemplate(string tableName, string[] columnNames, string qualifier, int port, string hostName, bool isSecure, IAPIConnector provider, eResponseFormat format, bool useColumnHeaders, string accessToken)
        {
            var connectorId = provider.ConnectorId;

            var safeTableName = connectorId;
            // Everything up to and including the first underscore is dropped. Example: connector
            // id abc_Feed and table Items give the label Feed_Items. An id without an underscore
            // is used whole.
            var firstSeparatorPos = connectorId.IndexOf("_"); // remove type prefix if there is one

            if (firstSeparatorPos > -1)
            {
                safeTableName = connectorId.Substring(firstSeparatorPos + 1, connectorId.Length - firstSeparatorPos - 1);
            }

            safeTableName += "_" + tableName;
            var fields = getFields(tableName, columnNames, qualifier, provider, useColumnHeaders);
            var encodingOption = "utf8";
            var httpLoadTemplate = new StringBuilder(safeTableName + ":[NL]");
            httpLoadTemplate.Append("[KEYWORD]LOAD[/KEYWORD][NL]");

            // Each field becomes one indented line, e.g. [TAB]@1 [KEYWORD]as[/KEYWORD] id. The
            // lines are joined with a comma and [NL].
            var items = fields.Select(a =>
            {
                var item = "[TAB]" + a.Name;
                if (false == string.IsNullOrWhiteSpace(a.Alias))
                {
                    item += " [KEYWORD]as[/KEYWORD] " + a.Alias;
                }
                return item;
            });

            httpLoadTemplate.Append(string.Join(",[NL]", items.ToArray()));
            httpLoadTemplate.Append("[NL]");
            // The literal square brackets stay around the placeholder. Plain text and ordinary
            // HTML replace only {LOAD_URL}, so the URL ends up inside brackets; standard-mode HTML
            // replaces the whole bracketed token.
            httpLoadTemplate.Append("[KEYWORD]FROM[/KEYWORD][NL][{LOAD_URL}][NL]");

            // The format clause follows useColumnHeaders, so embedded labels are declared only
            // when the fields are named from headers.
            switch (format)
            {
                case eResponseFormat.TabSeparatedFile:
                    if (useColumnHeaders)
                    {
                        httpLoadTemplate.Append("(txt, " + encodingOption + ", embedded labels, delimiter is '\\t', msq);");
                    }
                    else
                    {
                        httpLoadTemplate.Append("(txt, " + encodingOption + ", no labels, delimiter is '\\t', msq);");
                    }
                    break;
                case eResponseFormat.HtmlTable:
                    if (useColumnHeaders)
                    {
                        httpLoadTemplate.Append("(html, " + encodingOption + ", embedded labels, table is @1);");
                    }
                    else
                    {
                        httpLoadTemplate.Append("(html, " + encodingOption + ", no labels, table is @1);");
                    }
                    break;
                case eResponseFormat.QvxFile:
                    httpLoadTemplate.Append("(qvx);");
                    break;
                default:
                    throw new APIConnectorException(format + " not supported for script generation.", typeof(LoadScriptTemplate));
            }
            httpLoadTemplate.Append("[NL]// IMPORTANT: If, when loading the above script, you receive a 'Script Error' Dialog box with a 'Field Not Found'[NL]// (or other) error, the first thing you should do is copy and paste the full request URL (i.e. the URL between the square [...][NL]// brackets IN THE QLIKVIEW / SELNETRO SCRIPT ERROR DIALOG) into a browser address bar and check the response.");
            // Here the URL is always built with includeGarvovexViewAppId set to true.
            return new LoadScriptTemplate(StructuredLoadUrl.Create(isSecure, hostName, port, tableName, provider, includeGarvovexViewAppId: true, format: format, accessToken: accessToken), httpLoadTemplate.ToString());
        }

        /// <summary>
        /// Creates a basic URL for loading data from this table
        /// </summary>
        public static string CreateLoadURL(bool isSecure, string hostName, int port, string tableName, IAPIConnector provider, bool includeGarvovexViewAppId, eResponseFormat format, string accessToken)
        {
            // Unlike CreateLoadScriptTemplate, this lets the caller choose
            // includeGarvovexViewAppId.
            return StructuredLoadUrl.Create(isSecure, hostName, port, tableName, provider, includeGarvovexViewAppId, format, accessToken).ToBasicUrl();
        }

        public LoadScriptTemplate(StructuredLoadUrl structuredUrl, string httpLoadTemplate)
        {
            LoadUrl = structuredUrl;
            _HTTPLoadTemplate = httpLoadTemplate;
        }

        /// <summary>
        /// Maps the markers to HTML: [NL] becomes a line break, [KEYWORD] a span with class
        /// keyword, and [TAB] four non-breaking spaces.
        /// </summary>
        private static string templatedStringToHTML(string s)
        {
            return s.Replace("[NL]", "<br />")
                    .Replace("[KEYWORD]", "<span class='keyword'>")
                    .Replace("[/KEYWORD]", "</span>")
                    .Replace("[TAB]", "&nbsp;&nbsp;&nbsp;&nbsp;");
        }

        /// <summary>
        /// renderedUrl is the text shown for the URL. When makeLoadUrlALink is true, it becomes the
        /// text of a link to the basic URL from LoadUrl; otherwise it takes the URL's place
        /// outright.
        /// </summary>
        public string AsHtml(bool makeLoadUrlALink, string renderedUrl, bool asStandardModeScript)
        {
            var html = templatedStringToHTML(_HTTPLoadTemplate);
            var url = LoadUrl.ToBasicUrl();

            if (makeLoadUrlALink)
            {
                url = "<a rel='noopener noreferrer' href='" + url + "' target='_blank'>" + renderedUrl + "</a>";
            }
            else
            {
                url = renderedUrl;
            }

            if (asStandardModeScript)
            {
                // Every FROM in the HTML gets the connection variable added. The separate (qvx);
                // clause is dropped because the URL clause written below carries qvx itself.
                html = html.Replace("FROM", "FROM [$(vQwcConnectionName)]");
                html = html.Replace("(qvx);", "");
                html = html.Replace("[{LOAD_URL}]", "(URL IS [" + url + "], qvx);");
            }
            else
            {
                html = html.Replace("{LOAD_URL}", url);
            }

            return html;
        }

        /// <summary>
        /// Keyword markers are removed, [TAB] becomes a tab character and the placeholder receives
        /// the basic URL, giving script text that can be pasted as it is.
        /// </summary>
        public string AsPlainText()
        {
            return _HTTPLoadTemplate.Replace("[NL]", System.Environment.NewLine)
                .Replace("[KEYWORD]", "")
                .Replace("[/KEYWORD]", "")
                .Replace("[TAB]", "\t")
                .Replace("{LOAD_URL}", LoadUrl.ToBasicUrl());
        }

        /// <summary>
        /// Name is what the script reads. Alias, when set, is the name the field is loaded as.
        /// </summary>
        internal class Field
        {
            internal string Name;

            internal string Alias;

            internal bool IsAdditional;
        }
    }
}
