using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Garvovex.Connectors.SFDC.SOAPService
{
	/// <remarks/>
	[GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
	[SerializableAttribute()]
	[XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
	public enum GrammaticalNumber : int
	{
		
		/// <remarks/>
		Singular,
		
		/// <remarks/>
		Plural,
	}
}
