namespace Garvovex.Engine
{
  using Newtonsoft.Json;
  using Garvovex.Engine.Communication;

  /// <summary>
  ///  This structure specifies when an alert is to be triggered.
  /// </summary>
  [ValueClass]
  public interface IAlertTriggers
  {
    /// <summary>
    ///  This property indicates whether the alert is to be triggered at user log-in.
    /// </summary>
    [JsonProperty("qInteractive")]
    bool Interactive { get; set; }
    /// <summary>
    ///  This property indicates whether the alert is to be triggered during a batch cycle. This property can only be set if OnOpen is set to False.
    /// </summary>
    [JsonProperty("qBatch")]
    bool Batch { get; set; }
    /// <summary>
    ///  This property indicates whether the alert is triggered at document open.
    /// </summary>
    [JsonProperty("qOnOpen")]
    bool OnOpen { get; set; }
    /// <summary>
    ///  This property indicates whether the alert is triggered after data reduction.
    /// </summary>
    [JsonProperty("qOnPostReduce")]
    bool OnPostReduce { get; set; }
    /// <summary>
    ///  This property indicates whether the alert is triggered after data reload.
    /// </summary>
    [JsonProperty("qOnPostReload")]
    bool OnPostReload { get; set; }
    /// <summary>
    ///  Specifies in which levels of set analysis the alert would be triggered. The property can be set to:
    ///  - ALWAYS_LEVEL – triggered at all levels.
    ///  - MSG_CHANGED_LEVEL - triggered at all levels, but only once in bookmark. It will not be evaluated again after recalling the bookmark.
    ///  - STATE_CHANGED_LEVEL – triggered at the global level only, and only once in bookmark. It will not be evaluated again after recalling the bookmark.
    /// </summary>
    [JsonProperty("qLevel")]
    AlertTriggerLevel Level { get; set; }
    /// <summary>
    ///  This property specifies the minimum time between alerts by days. It must be a positive number and can have a decimal specifying minutes and/or hours.
    /// </summary>
    [JsonProperty("qMinDaysBetweenAlerts")]
    double MinDaysBetweenAlerts { get; set; }
  }
}
