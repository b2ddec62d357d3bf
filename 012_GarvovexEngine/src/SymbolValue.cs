/*
 * Serializable value pair of a symbol's text and number, using the JSON names qText and qNumber.
 */
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace
namespace Garvovex.Engine
{
  [ValueClass]
  public class SymbolValue: ISymbolValue
  {
    private string _text;
    /// <summary>
    /// Defaults to 0 when qNumber is missing from the JSON.
    /// </summary>
    private double _number;

    [JsonProperty("qText")]
    public string Text { get=>_text; set => _text = value; }

    [JsonProperty("qNumber")]
    public double Number { get => _number; set => _number = value; }
  }
}
