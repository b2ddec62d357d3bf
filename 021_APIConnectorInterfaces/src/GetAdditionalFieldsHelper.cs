/*
 * Builds load-script expressions that convert a field into a timestamp, date or time column. Each
 * expression is aliased as qualifier + columnName + a type-specific suffix from CONSTS. The
 * overloads taking a parsing format wrap the field in the matching "#" parsing function, and the
 * shorter overloads pass the field straight to the formatting function. All arguments are inserted
 * verbatim, with no quoting or escaping.
 */
namespace APIConnectorInterfaces
{
	/// <summary>
	/// One of:
	/// GetAdditionalFieldsHelper.Date(...)
	/// GetAdditionalFieldsHelper.Timestamp(...)
	/// GetAdditionalFieldsHelper.Time(...)
	/// </summary>
	public static class GetAdditionalFieldsHelper
	{

		/// <summary>
		/// With field "created", format "YYYY-MM-DD", qualifier "t_" and column "created", the
		/// result is "Timestamp(timestamp#(created, 'YYYY-MM-DD')) as t_created" followed by the
		/// timestamp suffix.
		/// </summary>
		public static string Timestamp(string fieldNameOrParsingScript, string parsingFormat, string qualifier, string columnName)
		{
			// Timestamp( Timestamp#( field, 'YYYY-MM-DD hh:mm:ss') ) as date_field_timestamp
			return $"Timestamp(timestamp#({fieldNameOrParsingScript}, '{parsingFormat}')) as {qualifier}{columnName}{CONSTS.GARVOVEX_TIMESTAMP_FIELD_SUFFIX}";
		}

		public static string Date(string fieldNameOrParsingScript, string parsingFormat, string qualifier, string columnName)
		{
			// Date( Date#( field, 'YYYY-MM-DD' ) ) as date_field_date
			return $"Date(date#({fieldNameOrParsingScript}, '{parsingFormat}')) as {qualifier}{columnName}{CONSTS.GARVOVEX_DATE_FIELD_SUFFIX}";
		}

		public static string Time(string fieldNameOrParsingScript, string parsingFormat, string qualifier, string columnName)
		{
			// Time( Time#( field, 'hh:mm:ss' ) ) as date_field_time
			return $"Time(time#({fieldNameOrParsingScript}, '{parsingFormat}')) as {qualifier}{columnName}{CONSTS.GARVOVEX_TIME_FIELD_SUFFIX}";
		}

		/// <summary>
		/// For fields the engine already parses natively, no format string is needed.
		/// </summary>
		public static string Timestamp(string nativelyParsableField, string qualifier, string columnName)
		{
			//Timestamp( field ) as date_field_timestamp
			return $"Timestamp({nativelyParsableField}) as {qualifier}{columnName}{CONSTS.GARVOVEX_TIMESTAMP_FIELD_SUFFIX}";
		}

		public static string Date(string nativelyParsableField, string qualifier, string columnName)
		{
			return $"Date({nativelyParsableField}) as {qualifier}{columnName}{CONSTS.GARVOVEX_DATE_FIELD_SUFFIX}";
		}

		public static string Time(string nativelyParsableField, string qualifier, string columnName)
		{
			return $"Time({nativelyParsableField}) as {qualifier}{columnName}{CONSTS.GARVOVEX_TIME_FIELD_SUFFIX}";
		}
	}
}
