/*
 * Defines column selectors that pull values out of XML nodes. Selector holds a column's name,
 * optional data type, format string, renderer and tag. Type must be set before FormatString.
 * SelectorXPath reads one node's text through an XPath, with an optional regex filter, a default
 * value and optional URL encoding. SelectorFunction instead stores a delegate, and SelectorCreator
 * builds such delegates for joining, listing, counting and ISO 8601 duration conversion.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Diagnostics;
using APIConnectorInterfaces.Tables_and_Data.Rendering;

namespace APIConnectorInterfaces.Tables_and_Data.Sels {
    public class SelectorCreator {
        /// <summary>
        /// Joins the InnerText of every matching node with commas, so
        /// &lt;a&gt;1&lt;/a&gt;&lt;a&gt;2&lt;/a&gt; gives "1,2". The namespace manager argument is
        /// ignored.
        /// </summary>
        public static Selector CreateConcatenatorSelectorFunction(string xpath, string name, eDataType dataType) {
            return new SelectorFunction {
                                            Name = name
                                            , Type = dataType
                                            , GetValue = (n, _) => {
                                                var nodes = n.SafeSelectNodes(xpath);
                                                var values = new List<string>();
                                                foreach (XmlNode node in nodes) {
                                                    values.Add(node.InnerText);
                                                }
                                                return String.Join(",", values.ToArray());
                                            }
                                        };
        }

        /// <summary>
        /// Uses InnerXml, so child markup is kept: &lt;a&gt;&lt;b&gt;x&lt;/b&gt;&lt;/a&gt;
        /// contributes "&lt;b&gt;x&lt;/b&gt;". Commas inside values are not quoted.
        /// </summary>
        public static Selector ConcatenateToCsv(string xpath, string name, eDataType dataType) {
            return new SelectorFunction {
                    Name = name
                    , Type = dataType
                    , GetValue = (n, _) => {
                        var nodes = n.SafeSelectNodes(xpath);
                        return String.Join(",", nodes.Cast<XmlNode>().Select(node => node.InnerXml));
                    }
            };
        }

        /// <summary>
        /// Returns a List&lt;string&gt; of each match's InnerXml instead of a joined string. A null
        /// node list gives an empty list.
        /// </summary>
        public static Selector ConcatenateToList(string xpath, string name, eDataType dataType) {
            return new SelectorFunction {
                Name = name
                , Type = dataType
                , GetValue = (n, ns) => {
                    var nodes = n.SafeSelectNodes(xpath);
                    var res = new List<string>();
                    if (nodes != null) {
                        res.AddRange(nodes.Cast<XmlNode>().Select(node => node.InnerXml));
                    }
                    return res;
                }
            };
        }

        /// <summary>
        /// Leaves Type unset and returns the number of matching nodes as an int.
        /// </summary>
        public static Selector Count(string xpath, string name) {
            return new SelectorFunction {
                Name = name
                , GetValue = (n, _) => n.SafeSelectNodes(xpath).Count
            };
        }

        /// <summary>
        /// Parses an ISO 8601 duration with XmlConvert.ToTimeSpan and formats it with the constant
        /// "c" format, so "PT1H30M" becomes "01:30:00". A missing node or empty text gives
        /// "00:00:00". Malformed text throws FormatException.
        /// </summary>
        public static Selector ConvertFromIso8601(string xpath, string name, eDataType dataType) {
            return new SelectorFunction {
                Name = name
                , Type = dataType
                , GetValue = (n, ns) => {
                    var node = n.SelectSingleNode(xpath, ns);
                    if ((node == null) || (String.IsNullOrEmpty(node.InnerText))) {
                        return new TimeSpan().ToString("c");
                    }
                    return XmlConvert.ToTimeSpan(node.InnerText).ToString("c");
                }
            };
        }

        /// <summary>
        /// Returns whole seconds, truncated toward zero, so "PT1M30.7S" gives 90. A missing node or
        /// empty text gives -1.
        /// </summary>
        public static Selector ConvertFromIso8601ToSeconds(string xpath, string name, eDataType dataType) {
            return new SelectorFunction {
                Name = name
                , Type = dataType
                , GetValue = (n, ns) => {
                    var node = n.SelectSingleNode(xpath, ns);
                    if ((node == null) || (String.IsNullOrEmpty(node.InnerText))) {
                        return -1;
                    }
                    return (int)XmlConvert.ToTimeSpan(node.InnerText).TotalSeconds;
                }
            };
        }
    }

    /// <summary>
    /// The delegate receives the context node and the namespace manager. It returns an object whose
    /// runtime type (string, int or list) depends on which factory built it.
    /// </summary>
    public class SelectorFunction : Selector {
        public Func<XmlNode, XmlNamespaceManager, object> GetValue { get; set; }

        public SelectorFunction() { }
        public SelectorFunction(string name) : base(name) {}
    }

    /// <summary>
    /// Reads a single string value through XPath and can post-process it with a regex, a default
    /// value and URL encoding.
    /// </summary>
    [DebuggerDisplay("XPath={XPath}, DefaultValue={DefaultValue}")]
    public class SelectorXPath : Selector { 
        public string XPath { get; set; }
        public string DefaultValue { get; set; }
        public string RegEx { get; set; }
        public enum ePostProcessing {UrlEncode}

        /// <summary>
        /// Only the ePostProcessing constructor sets this, and that constructor leaves Name and
        /// XPath unset. With every other constructor it stays null, so no encoding happens.
        /// </summary>
        private readonly ePostProcessing? _postProcess;

        public SelectorXPath() {}

        public SelectorXPath(string name, string xpath)  : base(name) {
            XPath = xpath;
        }

        /// <summary>
        /// The name is derived by replacing slashes, so "Order/Id" gives Name "Order_Id" and XPath
        /// "Order/Id".
        /// </summary>
        public SelectorXPath(string xpathAndName) : this(xpathAndName.Replace("/", "_"), xpathAndName) { }

        public SelectorXPath(ePostProcessing? postProcess) {
            _postProcess = postProcess;
        }

        /// <summary>
        /// Virtual so that subclasses can supply a different XPath to GetValueInternal.
        /// </summary>
        public virtual string GetValue(Interfaces.Connector_Services.IQwcLogger logger, XmlNode n, XmlNamespaceManager xmlNamespaceManager) {
            return GetValueInternal(logger, n, xmlNamespaceManager, XPath);
        }

        protected string GetValueInternal(Interfaces.Connector_Services.IQwcLogger logger, XmlNode n, XmlNamespaceManager xmlNamespaceManager, string xpath) {
            string retVal = null;
            if (!string.IsNullOrEmpty(xpath)) {
                XmlNode newNode = null;
                // Without a manager, any XPath that uses namespace prefixes fails to resolve.
                if (xmlNamespaceManager == null) {
                    newNode = n.SelectSingleNode(xpath);
                } else {
                    newNode = n.SelectSingleNode(xpath, xmlNamespaceManager);
                }
                if (newNode != null) {
                    string newS = "";
                    if (newNode is XmlElement) {
                        // Only the self-closing <x/> form counts as IsEmpty and yields null;
                        // <x></x> yields "". Either way DefaultValue is not applied, because it
                        // only covers a missing node.
                        if (((XmlElement)newNode).IsEmpty) {
                            newS = null;
                        } else {
                            newS = newNode.InnerText;
                        }
                    } else if (newNode is XmlAttribute || newNode is XmlText || newNode is XmlCDataSection) {
                        // Any other node type, such as a comment, keeps the initial "".
                        newS = newNode.Value;
                    }
                    if (!string.IsNullOrEmpty(RegEx) && !string.IsNullOrEmpty(newS)) {
                        Match m = Regex.Match(newS, RegEx);

                        if (m.Success) {
                            // The whole first match replaces the value, so RegEx "\d+" on "Order
                            // 42" gives "42". If there is no match, the unfiltered text is kept
                            // and a warning is logged.
                            newS = m.Groups[0].Captures[0].Value;
                        } else {
                            logger.Warn(this, "RegEx processing of " + newS + " with " + RegEx + " failed.", null);
                        }
                    }
                    retVal = newS;
                } else {
                    // A default is used only when no node matches (or, below, when the XPath is
                    // empty). A found node with empty text returns "" instead.
                    if (!string.IsNullOrEmpty(DefaultValue)) {
                        retVal = DefaultValue;
                    }
                }
            } else {
                if (!string.IsNullOrEmpty(DefaultValue)) {
                    retVal = DefaultValue;
                }
            }

            // A null result skips post-processing. URL encoding applies equally to node text and
            // to DefaultValue.
            if (retVal == null) {
                return null;
            } else {
                if (_postProcess.HasValue && _postProcess.Value == ePostProcessing.UrlEncode) {
                    retVal = Helpers.Web.UrlEncode(retVal);
                }
                return retVal;
            }
        }
    }

    /// <summary>
    /// Base for all selectors: it carries column metadata and no extraction logic.
    /// </summary>
    public class Selector {
        private eDataType? _type;
        /// <summary>
        /// Starting at "" lets the Type setter succeed until a non-empty format has been assigned.
        /// </summary>
        private string _formatString = "";
     
        public string Name { get; set; }

        /// <summary>
        /// The type of the data in the result - this can be imported directly into QB, e.g. for a date column
        /// set it to Datetime, Date or Time. Leave it empty if the data shouldn't be interpreted by QB (i.e. will
        /// be copied verbatim into QB).
        /// </summary>
        public eDataType? Type {
            get {
                return _type;
            }
            set {
                // This enforces the order Type first, then FormatString. For example, after Type =
                // Date and FormatString = "MM/dd/yyyy", changing Type throws unless FormatString
                // is first reset to "".
                if (!string.IsNullOrEmpty(FormatString)) {
                    throw new InvalidOperationException("Set Type before setting FormatString!");
                }
                _type = value;
            }
        }

        /// <summary>
        /// Format of the data coming for the specific field; e.g. "MM/dd/yyyy" for a Date, Datetime or Time fields. "yyyy-MM-dd" are the defaults.
        /// Can only be set when Type is a date or time type. If you set or don't set the FormatString, the same string is used on export and
        /// import.
        /// </summary>
        public string FormatString {
            get { return _formatString; }
            set {
                // A null Type also fails this check, so FormatString always requires a date or
                // time Type to be set already.
                if (Type != eDataType.Datetime && Type != eDataType.Date && Type != eDataType.Time) {
                    throw new InvalidOperationException($"{nameof(FormatString)} can only be set for a date or time type (found {Type})!");
                }
                _formatString = value;
            }
        }

        public IDataColumnRenderer Renderer { get; set; }

        public object Tag { get; set; }

        public Selector() { }

        /// <summary>
        /// Protected, so the name-taking form is only available to the derived selectors.
        /// </summary>
        protected Selector(string name) {
            Name = name;
        }
    }
}
