namespace Garvovex.Engine
{
  using Newtonsoft.Json;
  using Garvovex.Engine.Communication;

  /// <summary>
  /// Trigger flags for an alert. All bools start false, so a fresh instance fires on no event until
  /// at least one flag is set.
  /// </summary>
  [ValueClass]
  public class AlertTriggers : IAlertTriggers
  {
    private bool _interactive;
    /// <summary>
    ///  This property indicates whether the alert is to be triggered at user log-in.
    /// </summary>
    [JsonProperty("qInteractive")]
    public bool Interactive
    {
      get
      {
        return _interactive;
      }
      set
      {
        _interactive = value;
      }
    }

    /// <summary>
    /// The dependency on OnOpen is stated but not enforced. Both flags can be true here and are
    /// serialized as they are.
    /// </summary>
    private bool _batch;
    /// <summary>
    ///  This property indicates whether the alert is to be triggered during a batch cycle. This property can only be set if OnOpen is set to False.
    /// </summary>
    [JsonProperty("qBatch")]
    public bool Batch
    {
      get
      {
        return _batch;
      }
      set
      {
        _batch = value;
      }
    }

    private bool _onOpen;
    /// <summary>
    ///  This property indicates whether the alert is triggered at document open.
    /// </summary>
    [JsonProperty("qOnOpen")]
    public bool OnOpen
    {
      get
      {
        return _onOpen;
      }
      set
      {
        _onOpen = value;
      }
    }

    private bool _onPostReduce;
    /// <summary>
    ///  This property indicates whether the alert is triggered after data reduction.
    /// </summary>
    [JsonProperty("qOnPostReduce")]
    public bool OnPostReduce
    {
      get
      {
        return _onPostReduce;
      }
      set
      {
        _onPostReduce = value;
      }
    }

    private bool _onPostReload;
    /// <summary>
    ///  This property indicates whether the alert is triggered after data reload.
    /// </summary>
    [JsonProperty("qOnPostReload")]
    public bool OnPostReload
    {
      get
      {
        return _onPostReload;
      }
      set
      {
        _onPostReload = value;
      }
    }

    /// <summary>
    /// The field defaults to the first enum member, ALWAYS_LEVEL, when never set.
    /// </summary>
    private AlertTriggerLevel _level;
    /// <summary>
    ///  Specifies in which levels of set analysis the alert would be triggered. The property can be set to:
    ///  - ALWAYS_LEVEL – triggered at all levels.
    ///  - MSG_CHANGED_LEVEL - triggered at all levels, but only once in bookmark. It will not be evaluated again after recalling the bookmark.
    ///  - STATE_CHANGED_LEVEL – triggered at the global level only, and only once in bookmark. It will not be evaluated again after recalling the bookmark.
    /// </summary>
    [JsonProperty("qLevel")]
    public AlertTriggerLevel Level
    {
      get
      {
        return _level;
      }
      set
      {
        _level = value;
      }
    }

    /// <summary>
    /// Days as a fraction; for example 0.5 is 12 hours and 1/24 is one hour. The default is 0,
    /// which is not positive, and neither zero nor negative values are rejected here.
    /// </summary>
    private double _minDaysBetweenAlerts;
    /// <summary>
    ///  This property specifies the minimum time between alerts by days. It must be a positive number and can have a decimal specifying minutes and/or hours.
    /// </summary>
    [JsonProperty("qMinDaysBetweenAlerts")]
    public double MinDaysBetweenAlerts
    {
      get
      {
        return _minDaysBetweenAlerts;
      }
      set
      {
        _minDaysBetweenAlerts = value;
      }
    }
  }
}
