using System.Globalization;
using Newtonsoft.Json.Converters;

namespace SelneTro.Common.Serialization.Converters
{
	/// <summary>
	/// Writes and reads date times as UTC.
	/// </summary>
	public class UtcDateTimeConverter : IsoDateTimeConverter
	{
		public UtcDateTimeConverter()
		{
			DateTimeStyles = DateTimeStyles.AdjustToUniversal;
		}
	}
}
