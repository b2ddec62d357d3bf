using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
[System.SerializableAttribute()]
public enum CaseType {
    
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
