using System;
using System.Data.SqlTypes;

namespace SelneTro.ExtendedFramework
{
    /// <summary>
    /// The DateTimeUtilities class concatenates functions related to DateTime
    /// into a single object for large-scale access.
    /// </summary>
    public static class DateTimeUtilities
    {
        #region Constructor
        /// <summary>
        /// Static constructor for DateTimeUtilities.
        /// </summary>
        static DateTimeUtilities()
        {
            // SqlDateTime.MinValue.Value has DateTimeKind.Unspecified; rebuilding from its ticks
            // with DateTimeKind.Utc keeps the same instant but marks it UTC, so comparisons and
            // conversions against UTC values do not shift it by the local offset.
            _min = new DateTime(SqlDateTime.MinValue.Value.Ticks, DateTimeKind.Utc);
            // Same treatment for the upper bound, so both limits carry the same kind and can be
            // compared with each other and with UTC timestamps.
            _max = new DateTime(SqlDateTime.MaxValue.Value.Ticks, DateTimeKind.Utc);
        }
        #endregion

        #region Min, Max
        /// <summary>
        /// Contains the Min Date Time Value that is represented correctly by SQLl
        /// </summary>
        private static readonly DateTime _min;
        
        /// <summary>
        /// Contains the Max Date Time Value that is represented correctly by SQLl
        /// </summary>
        private static readonly DateTime _max;

        /// <summary>
        /// The corresponding string value in SQL for SqlMinValue
        /// </summary>
        public const string SQLMinStringValue = "01/01/1753 00:00:00";

        /// <summary>
        /// Returns the Min Date Time Value that is represented correctly by SQL
        /// </summary>
        public static DateTime SQLMinValue
        {
            // Returns the value computed once in the static constructor; it never changes after
            // type initialization.
            get { return _min; }
        }

        /// <summary>
        /// Returns the Max Date Time Value that is represented correctly by SQL
        /// </summary>
        public static DateTime SQLMaxValue
        {
            get { return _max; }
        }
        #endregion
    }
}
