using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Garvovex.Connectors.SFDC.SOAPService
{
	/// <remarks/>
	[GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
	[SerializableAttribute()]
	[XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
	public enum CaseType : int
	{
		
		/// <remarks/>
		Nominative,
		
		/// <remarks/>
		Accusative,
		
		/// <remarks/>
		Genitive,
		
		/// <remarks/>
		Dative,
		
		/// <remarks/>
		Inessive,
		
		/// <remarks/>
		Elative,
		
		/// <remarks/>
		Illative,
		
		/// <remarks/>
		Adessive,
		
		/// <remarks/>
		Ablative,
		
		/// <remarks/>
		Allative,
		
		/// <remarks/>
		Essive,
		
		/// <remarks/>
		Translative,
		
		/// <remarks/>
		Partitive,
		
		/// <remarks/>
		Objective,
		
		/// <remarks/>
		Subjective,
		
		/// <remarks/>
		Instrumental,
		
		/// <remarks/>
		Prepositional,
		
		/// <remarks/>
		Locative,
		
		/// <remarks/>
		Vocative,
		
		/// <remarks/>
		Sublative,
		
		/// <remarks/>
		Superessive,
		
		/// <remarks/>
		Delative,
		
		/// <remarks/>
		Causalfinal,
		
		/// <remarks/>
		Essiveformal,
		
		/// <remarks/>
		Termanative,
		
		/// <remarks/>
		Distributive,
		
		/// <remarks/>
		Ergative,
		
		/// <remarks/>
		Adverbial,
		
		/// <remarks/>
		Abessive,
		
		/// <remarks/>
		Comitative,
	}
}
