/*
 * Histogram bin settings in the keyed store. Count, size and offset are held as
 * ValueExpressionContainer values rather than plain numbers, while auto, countDistinct and binMode
 * are a flag and an enum. A new instance starts automatic, with count 10, size 10, offset 0,
 * distinct counting off and MaxCount mode.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.HistogramComponents
{
	public class BinSettings : AbstractStructure, IBinSettings
	{
		/// <summary>
		/// Automatically set bin settings
		/// </summary>
		[JsonProperty("auto")]
		public bool Auto
		{
			get { return Get<bool>("auto"); } 
			set { Set("auto", value); }
		}

		[JsonProperty("binCount")]
		public ValueExpressionContainer BinCount
		{
			get { return Get<ValueExpressionContainer>("binCount"); } 
			set { Set("binCount", value); }
		}

		[JsonProperty("countDistinct")]
		public bool CountDistinct
		{
			get { return Get<bool>("countDistinct"); } 
			set { Set("countDistinct", value); }
		}

		[JsonProperty("binSize")]
		public ValueExpressionContainer BinSize
		{
			get { return Get<ValueExpressionContainer>("binSize"); } 
			set { Set("binSize", value); }
		}

		[JsonProperty("offset")]
		public ValueExpressionContainer Offset
		{
			get { return Get<ValueExpressionContainer>("offset"); } 
			set { Set("offset", value); }
		}

		[JsonProperty("binMode")]
		public BinMode BinMode
		{
			get { return Get<BinMode>("binMode"); } 
			set { Set("binMode", value); }
		}

		public BinSettings()
		{
			Set("auto", true);
			// binCount and binSize each get their own container even though both start at 10, so
			// altering one container later never alters the other.
			Set("binCount", new ValueExpressionContainer(10));
			Set("countDistinct", false);
			Set("binSize", new ValueExpressionContainer(10));
			Set("offset", new ValueExpressionContainer(0));
			Set("binMode", BinMode.MaxCount);
		}
	}
}
