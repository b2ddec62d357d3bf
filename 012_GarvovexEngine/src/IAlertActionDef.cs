namespace Garvovex.Engine
{
  using Newtonsoft.Json;
  using Garvovex.Engine.Communication;
  using System;
  using System.Collections.Generic;

  /// <summary>
  ///  This structure contains all parameters that are set for an alert action.
  /// </summary>
  [ValueClass]
  [PropertiesFor("Garvovex.Engine.Legacy.AlertAction")]
  public interface IAlertActionDef
  {
    /// <summary>
    ///  The unique, generated ID.
    /// </summary>
    [JsonProperty("qId")]
    string Id { get; set; }
    /// <summary>
    ///  The message, or mail body, representation, which is evaluated.
    /// </summary>
    [JsonProperty("qMessage")]
    StringExpr Message { get; set; }
    /// <summary>
    ///  Valid e-mail recipients.
    /// </summary>
    [JsonProperty("qMailRecipients")]
    System.Collections.Generic.IEnumerable<StringExpr> MailRecipients { get; set; }
    /// <summary>
    ///  Valid SMS recipients.
    /// </summary>
    [JsonProperty("qSmsRecipients")]
    System.Collections.Generic.IEnumerable<StringExpr> SmsRecipients { get; set; }
    /// <summary>
    ///  This property indicates whether the details of the pop-up display should override the values on the pop-up dialog defined for the scheduler in the GarvovexView Enterprise Management Console.
    /// </summary>
    [JsonProperty("qOverrideDocumentPopupProperties")]
    bool OverrideDocumentPopupProperties { get; set; }
    /// <summary>
    ///  This structure contains properties for the pop-up display.
    /// </summary>
    [JsonProperty("qPopup")]
    PopupLayoutDef Popup { get; set; }
    /// <summary>
    ///  If this property is set, the pop-up is suppressed. This property can only be set if OverrideDocumentPopupProperties() has been called and true has been passed as a parameter.
    /// </summary>
    [JsonProperty("qSuppressPopup")]
    bool SuppressPopup { get; set; }
    /// <summary>
    ///  The message, or mail subject, representation, which is evaluated.
    /// </summary>
    [JsonProperty("qMailSubject")]
    StringExpr MailSubject { get; set; }
  }
}
