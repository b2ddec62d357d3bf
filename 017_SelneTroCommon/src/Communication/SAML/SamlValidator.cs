/*
 * Adapts the library's schema validator and copies its warnings and errors into lists that this
 * instance exposes. The lists are filled only after a failed validation and are never cleared. One
 * instance therefore accumulates findings across every failed call, while a fresh instance from
 * the factory starts empty.
 */
namespace SelneTro.Common.Communication.SAML
{
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Schema;

    using ComponentSpace.SAML2.Schemas;

    internal class SamlValidator : ISamlValidator
    {
        private readonly SAMLValidator _samlValidator;

        private List<XmlSchemaException> _warnings;

        private List<XmlSchemaException> _errors;

        public SamlValidator()
        {
            _samlValidator = new SAMLValidator();
            _warnings = new List<XmlSchemaException>();
            _errors = new List<XmlSchemaException>();
        }

        public List<XmlSchemaException> Warnings()
        {
            return _warnings;
        }

        public List<XmlSchemaException> Errors()
        {
            return _errors;
        }

        /// <summary>
        /// Warnings raised during a successful validation are not copied.
        /// </summary>
        public bool Validate(XmlDocument samlMetadataXmlDocument)
        {
            var isValid = _samlValidator.Validate(samlMetadataXmlDocument);
            if (!isValid)
            {
                foreach (XmlSchemaException warning in _samlValidator.Warnings)
                {
                    _warnings.Add(warning);
                }

                foreach (XmlSchemaException error in _samlValidator.Errors)
                {
                    _errors.Add(error);
                }
            }

            return isValid;
        }
    }
}
