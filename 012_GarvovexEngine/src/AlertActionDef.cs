namespace Garvovex.Engine
{
  using Newtonsoft.Json;
  using Garvovex.Engine.Communication;
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Plain value holder for one alert action. Every property maps one-to-one to a server field
  /// through its JsonProperty name, so renaming a C# property is harmless but changing a
  /// JsonProperty string breaks the wire format.
  /// </summary>
  [ValueClass]
  [PropertiesFor("Garvovex.Engine.Legacy.AlertAction")]
  public class AlertActionDef : IAlertActionDef
  {
    /// <summary>
    /// The setter accepts any string; uniqueness is not checked on this side.
    /// </summary>
    private string _id;
    /// <summary>
    ///  The unique, generated ID.
    /// </summary>
    [JsonProperty("qId")]
    public string Id
    {
      get
      {
        return _id;
      }
      set
      {
        _id = value;
      }
    }

    private StringExpr _message;
    /// <summary>
    ///  The message, or mail body, representation, which is evaluated.
    /// </summary>
    [JsonProperty("qMessage")]
    public StringExpr Message
    {
      get
      {
        return _message;
      }
      set
      {
        _message = value;
      }
    }

    /// <summary>
    /// The recipient lists are held as given with no copy or check. A null list and an empty one
    /// may serialize differently, so set an empty sequence when no recipients are meant.
    /// </summary>
    private System.Collections.Generic.IEnumerable<StringExpr> _mailRecipients;
    /// <summary>
    ///  Valid e-mail recipients.
    /// </summary>
    [JsonProperty("qMailRecipients")]
    public System.Collections.Generic.IEnumerable<StringExpr> MailRecipients
    {
      get
      {
        return _mailRecipients;
      }
      set
      {
        _mailRecipients = value;
      }
    }

    private System.Collections.Generic.IEnumerable<StringExpr> _smsRecipients;
    /// <summary>
    ///  Valid SMS recipients.
    /// </summary>
    [JsonProperty("qSmsRecipients")]
    public System.Collections.Generic.IEnumerable<StringExpr> SmsRecipients
    {
      get
      {
        return _smsRecipients;
      }
      set
      {
        _smsRecipients = value;
      }
    }

    private bool _overrideDocumentPopupProperties;
    /// <summary>
    ///  This property indicates whether the details of the pop-up display should override the values on the pop-up dialog defined for the scheduler in the GarvovexView Enterprise Management Console.
    /// </summary>
    [JsonProperty("qOverrideDocumentPopupProperties")]
    public bool OverrideDocumentPopupProperties
    {
      get
      {
        return _overrideDocumentPopupProperties;
      }
      set
      {
        _overrideDocumentPopupProperties = value;
      }
    }

    /// <summary>
    /// Null is kept as null. Nothing here creates a default layout when the pop-up is not
    /// overridden.
    /// </summary>
    private PopupLayoutDef _popup;
    /// <summary>
    ///  This structure contains properties for the pop-up display.
    /// </summary>
    [JsonProperty("qPopup")]
    public PopupLayoutDef Popup
    {
      get
      {
        return _popup;
      }
      set
      {
        _popup = value;
      }
    }

    /// <summary>
    /// The setter does not enforce the rule above. Setting this while
    /// OverrideDocumentPopupProperties is false is only caught, if at all, by the server.
    /// </summary>
    private bool _suppressPopup;
    /// <summary>
    ///  If this property is set, the pop-up is suppressed. This property can only be set if OverrideDocumentPopupProperties() has been called and true has been passed as a parameter.
    /// </summary>
    [JsonProperty("qSuppressPopup")]
    public bool SuppressPopup
    {
      get
      {
        return _suppressPopup;
      }
      set
      {
        _suppressPopup = value;
      }
    }

    private StringExpr _mailSubject;
    /// <summary>
    ///  The message, or mail subject, representation, which is evaluated.
    /// </summary>
    [JsonProperty("qMailSubject")]
    public StringExpr MailSubject
    {
      get
      {
        return _mailSubject;
      }
      set
      {
        _mailSubject = value;
      }
    }
  }
}
