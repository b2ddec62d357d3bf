using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
	///<summary>
	/// Profiling data of a field inside a  table.
	///</summary> 
	[ValueClass]
	public interface IFieldInTableProfilingData
	{
		///<summary>
		/// Field name.
		///</summary> 
		[JsonProperty("qName")]
		string Name { get; set; }
		///<summary>
		/// Field tags.
		///</summary> 
		[JsonProperty("qFieldTags")]
		IEnumerable<string> FieldTags { get; set; }
		///<summary>
		/// Field format.
		///</summary> 
		[JsonProperty("qNumberFormat")]
		FieldAttributes NumberFormat { get; set; }
		///<summary>
		/// Number of different values. Numeric and string values are treated as different values.
		///</summary> 
		[JsonProperty("qDistinctValues")]
		long DistinctValues { get; set; }
		///<summary>
		/// Number of rows with different numeric values.
		///</summary> 
		[JsonProperty("qDistinctNumericValues")]
		long DistinctNumericValues { get; set; }
		///<summary>
		/// Number of rows with different string value (a string value is a format specifier in
		/// SelneTro).
		///</summary> 
		[JsonProperty("qDistinctTextValues")]
		long DistinctTextValues { get; set; }
		///<summary>
		/// Number of rows with numeric value.
		///</summary> 
		[JsonProperty("qNumericValues")]
		long NumericValues { get; set; }
		///<summary>
		/// Number of rows containing Null value.
		///</summary> 
		[JsonProperty("qNullValues")]
		long NullValues { get; set; }
		///<summary>
		/// Number of rows with string values.
		///</summary> 
		[JsonProperty("qTextValues")]
		long TextValues { get; set; }
		///<summary>
		/// Number of rows with negative values.
		///</summary> 
		[JsonProperty("qNegValues")]
		long NegValues { get; set; }
		///<summary>
		/// Number of rows with positive values.
		///</summary> 
		[JsonProperty("qPosValues")]
		long PosValues { get; set; }
		///<summary>
		/// Number of rows with zero values.
		///</summary> 
		[JsonProperty("qZeroValues")]
		long ZeroValues { get; set; }
		///<summary>
		/// Sum of the values in the rows
		/// Note: Only Values in rows with numeric values are included.
		///</summary> 
		[JsonProperty("qSum")]
		double Sum { get; set; }
		///<summary>
		/// Sum of the squared values in the rows
		/// Note: Only Values in rows with numeric values are included.
		///</summary> 
		[JsonProperty("qSum2")]
		double Sum2 { get; set; }
		///<summary>
		/// Average value
		/// Note: Only Values in rows with numeric values are included.
		///</summary> 
		[JsonProperty("qAverage")]
		double Average { get; set; }
		///<summary>
		/// Median value
		/// Note: Only Values in rows with numeric values are included.
		///</summary> 
		[JsonProperty("qMedian")]
		double Median { get; set; }
		///<summary>
		/// Standard deviation of the values
		/// Note: Only Values in rows with numeric values are included.
		///</summary> 
		[JsonProperty("qStd")]
		double Std { get; set; }
		///<summary>
		/// Min value in the rows
		/// Note: Only Values in rows with numeric values are included.
		///</summary> 
		[JsonProperty("qMin")]
		double Min { get; set; }
		///<summary>
		/// Max value in the rows
		/// Note: Only Values in rows with numeric values are included.
		///</summary> 
		[JsonProperty("qMax")]
		double Max { get; set; }
		///<summary>
		/// Skewness of the values
		/// Note: Only Values in rows with numeric values are included.
		///</summary> 
		[JsonProperty("qSkewness")]
		double Skewness { get; set; }
		///<summary>
		/// Kurtosis of the values
		/// Note: Only Values in rows with numeric values are included.
		///</summary> 
		[JsonProperty("qKurtosis")]
		double Kurtosis { get; set; }
		///<summary>
		/// Fractiles of the values
		/// Note: Only Values in rows with numeric values are included. Apostrophes in the format
		/// specifiers are skipped (example: dd'/'mm gives the fractiles as if the format was ddmm).
		///</summary> 
		[JsonProperty("qFractiles")]
		IEnumerable<double> Fractiles { get; set; }
		///<summary>
		/// No. of rows with empty strings
		/// Note: Empty strings are included in the string counts.
		///</summary> 
		[JsonProperty("qEmptyStrings")]
		long EmptyStrings { get; set; }
		///<summary>
		/// Max string length on rows with string values. Note that a string value is a format
		/// specifier in SelneTro.
		/// Note: Empty strings are included in the string counts.
		///</summary> 
		[JsonProperty("qMaxStringLen")]
		long MaxStringLen { get; set; }
		///<summary>
		/// Min string length (on rows with string values).
		/// Note: Empty strings are included in the string counts.
		///</summary> 
		[JsonProperty("qMinStringLen")]
		long MinStringLen { get; set; }
		///<summary>
		/// Total number of characters in column strings
		/// Note: Empty strings are included in the string counts.
		///</summary> 
		[JsonProperty("qSumStringLen")]
		long SumStringLen { get; set; }
		///<summary>
		/// Average string length (on rows with string values).
		/// Note: Empty strings are included in the string counts.
		///</summary> 
		[JsonProperty("qAvgStringLen")]
		double AvgStringLen { get; set; }
		///<summary>
		/// First value in stable sorted order.
		///</summary> 
		[JsonProperty("qFirstSorted")]
		string FirstSorted { get; set; }
		///<summary>
		/// Last value in stable sorted order.
		///</summary> 
		[JsonProperty("qLastSorted")]
		string LastSorted { get; set; }
		///<summary>
		/// The 10 most frequent values.
		///</summary> 
		[JsonProperty("qMostFrequent")]
		IEnumerable<SymbolFrequency> MostFrequent { get; set; }
		///<summary>
		/// Frequence count of (equivalently distributed) value intervals.
		///</summary> 
		[JsonProperty("qFrequencyDistribution")]
		FrequencyDistributionData FrequencyDistribution { get; set; }
		///<summary>
		/// The data evenness indicator is a dimensionless number between 0 and 1.
		/// If the indicator is close to zero, then there is no even distribution of field values;
		/// this would be the result if only one field value exists. If the indicator is close to
		/// 1, then all field values occur an equal number of times; for example, each field value
		/// might occur once.
		/// Note: Empty strings: Empty strings are considered to be proper values and are therefore
		/// included in calculations of significance.
		/// Note: Zero values: Fields with only zeros, or with zeroes and empty strings are
		/// considered as fields with no field values.
		///</summary> 
		[JsonProperty("qDataEvenness")]
		double DataEvenness { get; set; }
	}
}
