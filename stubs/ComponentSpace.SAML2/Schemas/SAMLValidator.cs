// Stand-in for ComponentSpace.SAML2 (not served): checks SAML metadata against the metadata schema shipped beside it (metadata.xsd).
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;

namespace ComponentSpace.SAML2.Schemas
{
    public class SAMLValidator
    {
        private static readonly XmlSchemaSet _schemas = LoadSchemas();

        public List<XmlSchemaException> Warnings { get; } = new List<XmlSchemaException>();

        public List<XmlSchemaException> Errors { get; } = new List<XmlSchemaException>();

        /// <summary>True when the document has neither errors nor warnings (an element the schema does not know is a warning).</summary>
        public bool Validate(XmlDocument document)
        {
            Warnings.Clear();
            Errors.Clear();
            document.Schemas = _schemas;
            document.Validate((sender, e) => (e.Severity == XmlSeverityType.Error ? Errors : Warnings).Add(e.Exception));
            return Errors.Count == 0 && Warnings.Count == 0;
        }

        private static XmlSchemaSet LoadSchemas()
        {
            var schemas = new XmlSchemaSet();
            using (var stream = typeof(SAMLValidator).Assembly.GetManifestResourceStream("ComponentSpace.SAML2.Schemas.metadata.xsd"))
            {
                schemas.Add(XmlSchema.Read(stream, null));
            }
            schemas.Compile();
            return schemas;
        }
    }
}
