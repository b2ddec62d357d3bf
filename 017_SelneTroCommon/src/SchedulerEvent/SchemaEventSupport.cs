/*
 * Validates and normalises schedule text made of space-separated fields. A schema filter
 * description has exactly eight fields. Its minute, hour, weekday, day-of-month and month fields
 * are checked and have their ranges expanded into comma lists, while the other three are copied
 * unchanged. An increment description has four integer fields that become a TimeSpan. The Parse
 * methods throw on bad input, and the TryParse wrappers call them, log by exception type and
 * return false.
 */
using System;
using System.Linq;
using System.Text;
using SelneTro.Common.Exceptions;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.Logging;

namespace SelneTro.Common.SchedulerEvent
{
    public static class SchemaEventSupport
    {
        private const char FILTER_DESCRIPTION_SEPARATOR = ' ';

        private const char TIME_SEPARATOR = ',';


        /// <summary>
        /// Validation-only overload: parses into discarded locals and reports only success or
        /// failure.
        /// </summary>
        public static bool TryParseSchemaFilterDescription(IQSLog log, string schemaFilterDescription)
        {
            string minute;
            string hour;
            string weekdayPrefix;
            string weekday;
            string weeklyInterval;
            string dayOfMonth;
            string month;
            string monthlyInterval;

            return TryParseSchemaFilterDescription(log, schemaFilterDescription, out minute, out hour, out weekdayPrefix, out weekday, out weeklyInterval, out dayOfMonth, out month, out monthlyInterval);
        }

        public static bool TryParseSchemaFilterDescription(IQSLog log, string schemaFilterDescription, out string minute, out string hour, out string weekdayPrefix, out string weekday, out string weeklyInterval, out string dayOfMonth, out string month, out string monthlyInterval)
        {
            // Preset so every out value is defined on the failure paths. Out parameters are passed
            // by reference, so fields parsed before the failing one keep their parsed values.
            minute = string.Empty;
            hour = string.Empty;
            weekdayPrefix = string.Empty;
            weekday = string.Empty;
            weeklyInterval = string.Empty;
            dayOfMonth = string.Empty;
            month = string.Empty;
            monthlyInterval = string.Empty;
            try
            {
                ParseSchemaFilterDescription(schemaFilterDescription, out minute, out hour, out weekdayPrefix, out weekday, out weeklyInterval, out dayOfMonth, out month, out monthlyInterval);
            }
            catch (ArrayCountMismatchException ex)
            {
                log.Error(Format.AsInvariant($"ArrayCountMismatch in SchemaFilterDescription. Expected: {ex.Expected} Actual: {ex.Actual}"), ex);
                return false;
            }
            catch (InvalidCastException ex)
            {
                log.Error("Failed to cast part of SchemaFilterDescription", ex);
                return false;
            }
            catch (Exception ex)
            {
                // The general catch also covers cases such as a null description, so a bad
                // description is reported by false rather than by an exception.
                log.Error("Unknown error when parsing SchemaFilterDescription", ex);
                return false;
            }
            return true;
        }

        public static void ParseSchemaFilterDescription(string schemaFilterDescription, out string minute, out string hour, out string weekdayPrefix,
            out string weekday, out string weeklyInterval, out string dayOfMonth, out string month, out string monthlyInterval)
        {
            // Splitting on a single space means two adjacent spaces produce an empty field, which
            // changes the count or fails integer parsing.
            var parts = schemaFilterDescription.Split(FILTER_DESCRIPTION_SEPARATOR);

            if (parts.Count() != 8)
                throw new ArrayCountMismatchException(8, parts.Count());

            minute = ParseSchemaDescriptionDetail(parts[0]);
            hour = ParseSchemaDescriptionDetail(parts[1]);

            // The weekday prefix, weekly interval and monthly interval fields are passed through
            // without any validation.
            weekdayPrefix = parts[2];

            weekday = ParseSchemaDescriptionDetail(parts[3]);
            weeklyInterval = parts[4];

            dayOfMonth = ParseSchemaDescriptionDetail(parts[5]);
            month = ParseSchemaDescriptionDetail(parts[6]);
            monthlyInterval = parts[7];
        }

        private static string ParseSchemaDescriptionDetail(string original)
        {
            // Expands each comma-separated entry, so "1-3,5" becomes "1,2,3,5". A range must be
            // two integers. A lone "-", "*" or "¤" is kept as is, and any other entry must parse
            // as an integer, otherwise an exception is thrown.
            var parts = original.Split(TIME_SEPARATOR);

            var builder = new StringBuilder();

            foreach (var part in parts)
            {
                // A lone "-" is not a range and falls to the single-value branch. A leading minus
                // such as "-5" is taken as a range with an empty start and fails the cast.
                if (part.Contains('-') && !part.Equals("-"))
                {
                    var rangeParts = part.Split('-');

                    // Only more than two pieces needs rejecting here; the hyphen check above
                    // already guarantees at least two.
                    if (rangeParts.Count() > 2)
                        throw new ArrayCountMismatchException(2, rangeParts.Count());

                    int start;

                    if (!int.TryParse(rangeParts[0], out start))
                    {
                        throw new InvalidCastException("Failed to cast entry left of hyphen for SchemaDescription");
                    }

                    int end;

                    if (!int.TryParse(rangeParts[1], out end))
                    {
                        throw new InvalidCastException("Failed to cast entry right of hyphen for SchemaDescription");
                    }

                    // A reversed range such as "5-3" appends nothing. If it was the only entry,
                    // the field becomes an empty string.
                    for (int i = start; i <= end; i++)
                    {
                        builder.Append(i);
                        builder.Append(TIME_SEPARATOR);
                    }
                }
                else
                {
                    bool isCast;

                    int desc;
                    if (part.Equals("*") || part.Equals("¤") || part.Equals("-"))
                    {
                        isCast = true;
                    }
                    else
                    {
                        // Empty entries, as from "1,,2" or an empty field, fail here and throw.
                        isCast = Int32.TryParse(part, out desc);
                    }

                    if (!isCast)
                    {
                        throw new InvalidCastException("Part of SchemaDescriptionDetail cannot be parsed to an integer");
                    }

                    builder.Append(part);
                    builder.Append(TIME_SEPARATOR);
                }
            }
            // Every appended value is followed by a comma, so the trailing one is trimmed off.
            return builder.ToString().TrimEnd(TIME_SEPARATOR);
        }

        /// <summary>
        /// ArgumentOutOfRangeException is caught separately because the TimeSpan constructor in
        /// ParseIncrementDescription throws it when the total duration is out of range.
        /// </summary>
        public static bool TryParseIncrementDescription(IQSLog log, string incrementDescription)
        {
            try
            {
                ParseIncrementDescription(incrementDescription);
            }
            catch (ArrayCountMismatchException ex)
            {
                log.Error(Format.AsInvariant($"ArrayCountMismatch in IncrementDescription. Expected: {ex.Expected} Actual: {ex.Actual}"), ex);
                return false;
            }
            catch (InvalidCastException ex)
            {
                log.Error("Failed to cast part of IncrementDescription", ex);
                return false;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Error("Failed to create TimeSpan when parsing IncrementDescription", ex);
                return false;
            }
            catch (Exception ex)
            {
                log.Error("Unknown error when parsing IncrementDescription", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fields are in the order minutes, hours, days, weeks. "30 2 1 1" gives 1 + 1*7 = 8 days,
        /// so 8.02:30:00. Hours or minutes above their usual range carry over, so "90 0 0 0" gives
        /// 01:30:00.
        /// </summary>
        public static TimeSpan ParseIncrementDescription(string incrementDescription)
        {
            var parts = incrementDescription.Split(FILTER_DESCRIPTION_SEPARATOR);

            if (parts.Count() != 4)
                throw new ArrayCountMismatchException(4, parts.Count());

            int days, weeks;
            // Days and weeks are checked together, so the message does not tell which of them
            // failed.
            if (!Int32.TryParse(parts[2], out days) || !Int32.TryParse(parts[3], out weeks))
            {
                throw new InvalidCastException("Failed to cast either days or weeks");
            }

            int totalDays = days + weeks * 7;

            int hours;

            if (!int.TryParse(parts[1], out hours))
            {
                throw new InvalidCastException("Failed to parse hours");
            }

            int minutes;

            if (!int.TryParse(parts[0], out minutes))
            {
                throw new InvalidCastException("Failed to parse minutes");
            }

            return new TimeSpan(totalDays, hours, minutes, 0);
        }
    }
}
