using Garvovex.Engine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IFieldInTableProfilingData"/>.
	/// </summary>
	[ValueClass]
	public class FieldInTableProfilingData : IFieldInTableProfilingData
	{
		[JsonProperty("qName")]
		public string Name { get; set; }

		[JsonProperty("qFieldTags")]
		public IEnumerable<string> FieldTags { get; set; }

		/// <summary>
		/// A store-backed structure inside a class of plain properties.
		/// </summary>
		[JsonProperty("qNumberFormat")]
		public FieldAttributes NumberFormat { get; set; }

		/// <summary>
		/// Counts are long, so values above int's 2,147,483,647 read without overflow.
		/// </summary>
		[JsonProperty("qDistinctValues")]
		public long DistinctValues { get; set; }

		[JsonProperty("qDistinctNumericValues")]
		public long DistinctNumericValues { get; set; }

		[JsonProperty("qDistinctTextValues")]
		public long DistinctTextValues { get; set; }

		[JsonProperty("qNumericValues")]
		public long NumericValues { get; set; }

		[JsonProperty("qNullValues")]
		public long NullValues { get; set; }

		[JsonProperty("qTextValues")]
		public long TextValues { get; set; }

		[JsonProperty("qNegValues")]
		public long NegValues { get; set; }

		[JsonProperty("qPosValues")]
		public long PosValues { get; set; }

		[JsonProperty("qZeroValues")]
		public long ZeroValues { get; set; }

		/// <summary>
		/// Statistics are doubles; an integral JSON number reads into them as well.
		/// </summary>
		[JsonProperty("qSum")]
		public double Sum { get; set; }

		[JsonProperty("qSum2")]
		public double Sum2 { get; set; }

		[JsonProperty("qAverage")]
		public double Average { get; set; }

		[JsonProperty("qMedian")]
		public double Median { get; set; }

		[JsonProperty("qStd")]
		public double Std { get; set; }

		[JsonProperty("qMin")]
		public double Min { get; set; }

		[JsonProperty("qMax")]
		public double Max { get; set; }

		[JsonProperty("qSkewness")]
		public double Skewness { get; set; }

		[JsonProperty("qKurtosis")]
		public double Kurtosis { get; set; }

		/// <summary>
		/// Left null when the reply has no qFractiles; a plain property gets no default.
		/// </summary>
		[JsonProperty("qFractiles")]
		public IEnumerable<double> Fractiles { get; set; }

		[JsonProperty("qEmptyStrings")]
		public long EmptyStrings { get; set; }

		[JsonProperty("qMaxStringLen")]
		public long MaxStringLen { get; set; }

		[JsonProperty("qMinStringLen")]
		public long MinStringLen { get; set; }

		[JsonProperty("qSumStringLen")]
		public long SumStringLen { get; set; }

		[JsonProperty("qAvgStringLen")]
		public double AvgStringLen { get; set; }

		/// <summary>
		/// Taken as the engine sends them; no sorting is done here.
		/// </summary>
		[JsonProperty("qFirstSorted")]
		public string FirstSorted { get; set; }

		[JsonProperty("qLastSorted")]
		public string LastSorted { get; set; }

		[JsonProperty("qMostFrequent")]
		public IEnumerable<SymbolFrequency> MostFrequent { get; set; }

		[JsonProperty("qFrequencyDistribution")]
		public FrequencyDistributionData FrequencyDistribution { get; set; }

		[JsonProperty("qDataEvenness")]
		public double DataEvenness { get; set; }
	}
}
