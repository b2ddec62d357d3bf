/*
 * Checks that a parameter's value, after the supplied getValue function converts it using the
 * file-system access, loads as an XML document.
 */
using System;
using System.Xml;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules
{
    public class XmlValidationRule : IValidationRule
    {
        private readonly Func<string, FileSystemAccess, string> _getValue;
        private readonly FileSystemAccess _fileSystemAccess;

        public string Description
        {
            get
            {
                return "Must be valid XML..";
            }
        }

        public XmlValidationRule(Func<string, FileSystemAccess, string> getValue, FileSystemAccess fileSystemAccess)
        {
            _getValue = getValue;
            _fileSystemAccess = fileSystemAccess;
        }

        public void Run(string key, string value, string label)
        {
            try
            {
                XmlDocument doc = Helpers.Xml.CreateSafeXmlDocument();
                // getValue runs inside the try, so its own failures are also reported as invalid
                // XML.
                string val = _getValue(value, _fileSystemAccess);
                doc.LoadXml(val);
            }
            catch (Exception ex)
            {
                // The error message from getValue or the parser becomes the extra text, with "XML"
                // as the type in the helper's messages.
                ValidationRuleHelper.ThrowInvalidParameterException(key, value, label, "XML", ex.Message);
            }
        }

        public bool OverridableBy(IValidationRule validationRule)
        {
            // Any instance of this rule type can override it.
            return validationRule is XmlValidationRule;
        }
    }
}
