namespace Garvovex.Engine
{
  using Newtonsoft.Json;
  using Garvovex.Engine.Communication;
  using System;

  /// <summary>
  ///  Defines an alert.
  /// </summary>
  [ValueClass]
  public interface IAlert
  {
    /// <summary>
    ///  The action to be executed when an alert is raised.
    /// </summary>
    [JsonProperty("qAction")]
    AlertActionDef Action { get; set; }
    /// <summary>
    ///  The condition(s) that have to be fulfilled.
    /// </summary>
    [JsonProperty("qCondition")]
    CompositeCondition Condition { get; set; }
    /// <summary>
    ///  The triggers for an alert.
    /// </summary>
    [JsonProperty("qTriggers")]
    AlertTriggers Triggers { get; set; }
    /// <summary>
    ///  A comment, not used by the GarvovexView engine.
    /// </summary>
    [JsonProperty("qComment")]
    string Comment { get; set; }
    /// <summary>
    ///  Optional property. Defines if the alert is to be evaluated or not. It does not have to be defined, as it gets an initial value that can be changed.
    /// </summary>
    [JsonProperty("qEnabled")]
    bool Enabled { get; set; }
  }
}
