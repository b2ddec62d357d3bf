/*
 * Declares JSON-serializable value classes, each mapping C# properties to JSON names that start
 * with "q". Most derive from AbstractStructure and store every property through inherited
 * Get<T>/Set<T> calls keyed by the same string as the property's JSON name. SearchableObject,
 * SearchAttribute and SearchObjectInternalOptions instead keep each value in a private field.
 * LayoutFor and PropertiesFor attributes pair SelectionObject with SelectionObjectDef and
 * StaticContentUrl with StaticContentUrlDef. StringExpression converts implicitly to and from
 * string.
 */
using SelneTro.JsonRpc;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Dynamic;
using System.Reflection.Emit;
using System.Collections.Concurrent;

namespace Garvovex.Engine
{
/// <summary>
/// Each property reads and writes the same key that appears in its JsonProperty attribute. If a
/// maintainer edits one string but not the other, the serialized name and the stored key stop
/// matching.
/// </summary>
[Newtonsoft.Json.JsonObjectAttribute]
[ValueClass]
public class PersistedObjectMeta : AbstractStructure, IPersistedObjectMeta
{
    #region Properties
    [Newtonsoft.Json.JsonPropertyAttribute("qContentHash")]
    public string ContentHash { get =>     
        Get<string>("qContentHash");
        set =>   
            Set<string>("qContentHash", value); }

    [Newtonsoft.Json.JsonPropertyAttribute("qFormat")]
    public string Format { get =>     
        Get<string>("qFormat");
        set =>   
            Set<string>("qFormat", value); }

    [Newtonsoft.Json.JsonPropertyAttribute("qParentId")]
    public string ParentId { get =>     
        Get<string>("qParentId");
        set =>   
            Set<string>("qParentId", value); }

    [Newtonsoft.Json.JsonPropertyAttribute("qTitle")]
    public string Title { get =>     
        Get<string>("qTitle");
        set =>   
            Set<string>("qTitle", value); }

    [Newtonsoft.Json.JsonPropertyAttribute("qType")]
    public string Type { get =>     
        Get<string>("qType");
        set =>   
            Set<string>("qType", value); }

    [Newtonsoft.Json.JsonPropertyAttribute("qSharedStatus")]
    public string SharedStatus { get =>     
        Get<string>("qSharedStatus");
        set =>   
            Set<string>("qSharedStatus", value); }

    [Newtonsoft.Json.JsonPropertyAttribute("qDstPath")]
    public string DstPath { get =>     
        Get<string>("qDstPath");
        set =>   
            Set<string>("qDstPath", value); }

    [Newtonsoft.Json.JsonPropertyAttribute("qRelativeDstPath")]
    public string RelativeDstPath { get =>     
        Get<string>("qRelativeDstPath");
        set =>   
            Set<string>("qRelativeDstPath", value); }

    [Newtonsoft.Json.JsonPropertyAttribute("qUrl")]
    public string Url { get =>     
        Get<string>("qUrl");
        set =>   
            Set<string>("qUrl", value); }

    [Newtonsoft.Json.JsonPropertyAttribute("qSecurityMetaAsBase64")]
    public string SecurityMetaAsBase64 { get =>     
        Get<string>("qSecurityMetaAsBase64");
        set =>   
            Set<string>("qSecurityMetaAsBase64", value); }

    /// <summary>
    /// This is the only property here whose value is not a string. It is stored and read as an
    /// EncyptedSecretEntry under its key.
    /// </summary>
    [Newtonsoft.Json.JsonPropertyAttribute("qEncryptedSecret")]
    public Garvovex.Engine.EncyptedSecretEntry EncryptedSecret { get =>     
        Get<Garvovex.Engine.EncyptedSecretEntry>("qEncryptedSecret");
        set =>   
            Set<Garvovex.Engine.EncyptedSecretEntry>("qEncryptedSecret", value); }


    #endregion

}

/// <summary>
/// Unlike the AbstractStructure classes, this class holds plain backing fields. Every property
/// starts as null until it is set or deserialized.
/// </summary>
[ValueClass]
public class SearchableObject : ISearchableObject
{
    #region Properties
    [Newtonsoft.Json.JsonPropertyAttribute("qId")]
    public string Id { get => _id ; set => _id = value ; }
    private string _id;

    [Newtonsoft.Json.JsonPropertyAttribute("qType")]
    public string Type { get => _type ; set => _type = value ; }
    private string _type;

    /// <summary>
    /// Properties and dimensions have the same SearchAttributeArray type but are kept in separate
    /// fields under separate JSON names.
    /// </summary>
    [Newtonsoft.Json.JsonPropertyAttribute("qSearchableProperties")]
    public Garvovex.Engine.SearchAttributeArray SearchableProperties { get => _searchableProperties ; set => _searchableProperties = value ; }
    private Garvovex.Engine.SearchAttributeArray _searchableProperties;

    [Newtonsoft.Json.JsonPropertyAttribute("qSearchableDimensions")]
    public Garvovex.Engine.SearchAttributeArray SearchableDimensions { get => _searchableDimensions ; set => _searchableDimensions = value ; }
    private Garvovex.Engine.SearchAttributeArray _searchableDimensions;


    #endregion

}

/// <summary>
/// This class is a plain key/value pair of strings. Both start as null.
/// </summary>
[ValueClass]
public class SearchAttribute : ISearchAttribute
{
    #region Properties
    [Newtonsoft.Json.JsonPropertyAttribute("qKey")]
    public string Key { get => _key ; set => _key = value ; }
    private string _key;

    [Newtonsoft.Json.JsonPropertyAttribute("qValue")]
    public string Value { get => _value ; set => _value = value ; }
    private string _value;


    #endregion

}

/// <summary>
/// ExcludedTypes accepts any sequence and keeps it as given, so a lazily built sequence is only
/// enumerated when something reads it, such as serialization.
/// </summary>
[ValueClass]
public class SearchObjectInternalOptions : ISearchObjectInternalOptions
{
    #region Properties
    [Newtonsoft.Json.JsonPropertyAttribute("qExcludedTypes")]
    public System.Collections.Generic.IEnumerable<string> ExcludedTypes { get => _excludedTypes ; set => _excludedTypes = value ; }
    private System.Collections.Generic.IEnumerable<string> _excludedTypes;


    #endregion

}

/// <summary>
/// The LayoutFor attribute names SelectionObjectDef, and SelectionObjectDef's PropertiesFor names
/// this class back. That makes the two classes a pair.
/// </summary>
[ValueClass]
[LayoutFor("Garvovex.Engine.SelectionObjectDef")]
[Newtonsoft.Json.JsonObjectAttribute]
public class SelectionObject : AbstractStructure, ISelectionObject
{
    #region Constructors
    /// <summary>
    /// Seeds qSelections with an empty sequence, so a new instance's Selections enumerates zero
    /// items instead of depending on what Get returns for a key that was never set. The key string
    /// must stay identical to the one used by the Selections property.
    /// </summary>
    public SelectionObject () 
    {
        Set<IEnumerable<Garvovex.Engine.NxCurrentSelectionItem>>("qSelections", Enumerable.Empty<NxCurrentSelectionItem>());
    }
    #endregion

    #region Properties
    /// <summary>
    /// BackCount and ForwardCount are read and written as int under their own keys. Nothing here
    /// checks them against each other or against Selections.
    /// </summary>
    [Newtonsoft.Json.JsonPropertyAttribute("qBackCount")]
    public int BackCount { get =>     
        Get<int>("qBackCount");
        set =>   
            Set<int>("qBackCount", value); }

    [Newtonsoft.Json.JsonPropertyAttribute("qForwardCount")]
    public int ForwardCount { get =>     
        Get<int>("qForwardCount");
        set =>   
            Set<int>("qForwardCount", value); }

    [Newtonsoft.Json.JsonPropertyAttribute("qSelections")]
    public System.Collections.Generic.IEnumerable<Garvovex.Engine.NxCurrentSelectionItem> Selections { get =>     
        Get<System.Collections.Generic.IEnumerable<Garvovex.Engine.NxCurrentSelectionItem>>("qSelections");
        set =>   
            Set<System.Collections.Generic.IEnumerable<Garvovex.Engine.NxCurrentSelectionItem>>("qSelections", value); }

    [Newtonsoft.Json.JsonPropertyAttribute("qStateName")]
    public string StateName { get =>     
        Get<string>("qStateName");
        set =>   
            Set<string>("qStateName", value); }


    #endregion

}

/// <summary>
/// This class carries only StateName, stored under the same qStateName key that SelectionObject
/// uses for its own StateName.
/// </summary>
[ValueClass]
[PropertiesFor("Garvovex.Engine.SelectionObject")]
[Newtonsoft.Json.JsonObjectAttribute]
public class SelectionObjectDef : AbstractStructure, ISelectionObjectDef
{
    #region Properties
    [Newtonsoft.Json.JsonPropertyAttribute("qStateName")]
    public string StateName { get =>     
        Get<string>("qStateName");
        set =>   
            Set<string>("qStateName", value); }


    #endregion

}

/// <summary>
/// UrlDef and Url are independent strings under separate keys. Setting one does not change the
/// other.
/// </summary>
[ValueClass]
[Newtonsoft.Json.JsonObjectAttribute]
public class StaticContentListItem : AbstractStructure, IStaticContentListItem
{
    #region Properties
    [Newtonsoft.Json.JsonPropertyAttribute("qUrlDef")]
    public string UrlDef { get =>     
        Get<string>("qUrlDef");
        set =>   
            Set<string>("qUrlDef", value); }

    [Newtonsoft.Json.JsonPropertyAttribute("qUrl")]
    public string Url { get =>     
        Get<string>("qUrl");
        set =>   
            Set<string>("qUrl", value); }


    #endregion

}

/// <summary>
/// StaticContentUrl and its paired StaticContentUrlDef both expose a single Url string under the
/// qUrl key.
/// </summary>
[LayoutFor("Garvovex.Engine.StaticContentUrlDef")]
[ValueClass]
[Newtonsoft.Json.JsonObjectAttribute]
public class StaticContentUrl : AbstractStructure, IStaticContentUrl
{
    #region Properties
    [Newtonsoft.Json.JsonPropertyAttribute("qUrl")]
    public string Url { get =>     
        Get<string>("qUrl");
        set =>   
            Set<string>("qUrl", value); }


    #endregion

}

[PropertiesFor("Garvovex.Engine.StaticContentUrl")]
[Newtonsoft.Json.JsonObjectAttribute]
[ValueClass]
public class StaticContentUrlDef : AbstractStructure, IStaticContentUrlDef
{
    #region Properties
    [Newtonsoft.Json.JsonPropertyAttribute("qUrl")]
    public string Url { get =>     
        Get<string>("qUrl");
        set =>   
            Set<string>("qUrl", value); }


    #endregion

}

/// <summary>
/// PropertiesFor names System.String. The operators below let a plain string stand wherever a
/// StringExpression is expected, and the reverse.
/// </summary>
[Newtonsoft.Json.JsonObjectAttribute]
[ValueClass]
[PropertiesFor("System.String")]
public class StringExpression : AbstractStructure, IStringExpression
{
    #region Constructors
    public StringExpression () 
    {
    }

    /// <summary>
    /// Wraps the string in a new instance. For example, "abc" yields an object whose Expr is "abc".
    /// A null string still produces a non-null instance, with Expr set to null.
    /// </summary>
    public static implicit operator StringExpression(    
        string value) => 
        
            new StringExpression()  {     
        Expr = value };

    /// <summary>
    /// A null StringExpression converts to a null string instead of throwing. Otherwise the result
    /// is Expr.
    /// </summary>
    public static implicit operator string(    
        StringExpression value) => 
        
            value != null ? value.Expr : null;
        
    /// <summary>
    /// Routes through the implicit string operator, so ToString returns Expr. That is null when
    /// Expr was never set.
    /// </summary>
    public override string ToString() => (string)this;
    #endregion

    #region Properties
    [Newtonsoft.Json.JsonPropertyAttribute("qExpr")]
    public string Expr { get =>     
        Get<string>("qExpr");
        set =>   
            Set<string>("qExpr", value); }


    #endregion

}

/// <summary>
/// Declares no properties of its own. Any content it carries comes only from what AbstractStructure
/// provides.
/// </summary>
[ValueClass]
[Newtonsoft.Json.JsonObjectAttribute]
public class Then : AbstractStructure, IThen
{
    #region Constructors
    public Then () 
    {
    }

    #endregion

}


}
