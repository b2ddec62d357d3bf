/*
 * Calendar helpers over DateTime: week arithmetic, month-end checks, tests for the n-th or last
 * given weekday of a month, and counts of week and month boundaries crossed between two dates. The
 * weekday tests build on DaysInMonth. The elapsed counters walk one day at a time from midnight of
 * the start date towards the end.
 */
using System;
using System.Data;

namespace SelneTro.ExtendedFramework.Extensions
{
   public static class DateTimeExtensions
   {
      public static DateTime AddWeeks(this DateTime dateTime, int weeks)
      {
         // AddDays accepts fractional and negative values, so weeks = -2 becomes -14.0 days and
         // moves backwards.
         double daysValue = weeks * 7.0d;
         return dateTime.AddDays(daysValue);
      }

      public static bool IsLastDayOfMonth(this DateTime dateTime)
      {
         return dateTime.Day == dateTime.DaysInMonth();
      }

      public static int DaysInMonth(this DateTime dateTime)
      {
         return DateTime.DaysInMonth(dateTime.Year, dateTime.Month);
      }

      /// <summary>
      /// Jumps to the month's last day, then steps back until the requested weekday appears. The
      /// date qualifies only if it is that day.
      /// </summary>
      private static bool IsLastInMonth(this DateTime dateTime, DayOfWeek dayOfWeek)
      {
         var start = dateTime;
         start = start.AddDays(dateTime.DaysInMonth() - dateTime.Day);
         for (int i = dateTime.DaysInMonth(); i >= 1; i--)
         {
            if (start.DayOfWeek == dayOfWeek)
            {
               break;
            }

            start = start.AddDays(-1);
         }

         return start.Day == dateTime.Day;
      }

      /// <summary>
      /// For any occurrence other than Last, the enum's integer value is the 1-based count. The
      /// loop walks forward from the 1st and stops on that hit of the weekday, and the date matches
      /// only if it is that day. Example: with integer value 2, Tuesday, and the 1st on a Thursday,
      /// Tuesdays fall on the 6th and 13th, so only day 13 returns true.
      /// </summary>
      public static bool Is(this DateTime dateTime, MonthlyOccurrence monthlyOccurrence, DayOfWeek dayOfWeek)
      {
         if (monthlyOccurrence == MonthlyOccurrence.Last)
         {
            return dateTime.IsLastInMonth(dayOfWeek);
         }

         var start = dateTime;
         start = start.AddDays(-(dateTime.Day -1));  // Move back to the first

         int weekDayOccurrenceCount = 0;

         for (int i = 0; i <= dateTime.DaysInMonth(); i++)
         {
            if (start.DayOfWeek == dayOfWeek)
            {
               weekDayOccurrenceCount++;
               if (weekDayOccurrenceCount == (int) monthlyOccurrence)
               {
                  break;
               }
            }

            start = start.AddDays(1);
         }

         return start.Day == dateTime.Day;
      }

      /// <summary>
      /// Counts how often the culture's first day of the week is reached after the start day, up to
      /// end. A start day that is itself a first day of week is skipped and does not count.
      /// Example: with Sunday first, start on a Wednesday and end on the second Sunday after it;
      /// Sundays fall 4 and 11 days later, so the result is 2. An end before start throws, and the
      /// same calendar day returns 0.
      /// </summary>
      public static int ElapsedWeeksTo(this DateTime start, DateTime end, System.Globalization.DateTimeFormatInfo formatInfo = null)
      {
         if (end < start)
         {
            throw new ArgumentException(@"End date must be greater than start date", nameof(end));
         }

         if (start.Date == end.Date)
         {
            return 0;
         }

         var calendar = formatInfo ?? System.Globalization.DateTimeFormatInfo.CurrentInfo;

         if (calendar == null)
         {
            throw new NoNullAllowedException("Failed to get Calendar from current culture");
         }

         // Pointer starts at midnight of start and is compared with end including end's time of
         // day.
         var pointer = new DateTime(start.Date.Ticks);
         int consumedWeekCount = 0;

         while (pointer <= end)
         {
            if ((start.DayOfWeek == calendar.FirstDayOfWeek && start.Date == pointer.Date))
            {
               pointer = pointer.AddDays(1);
               continue;
            }

            if (pointer.DayOfWeek == calendar.FirstDayOfWeek) 
            {
               consumedWeekCount++;
            }

            pointer = pointer.AddDays(1);
         }

         return consumedWeekCount;
      }

      /// <summary>
      /// Counts month changes seen while stepping one day at a time from start to end. So the last
      /// day of one month to the first of the next already gives 1; calendar months count, not
      /// 30-day spans.
      /// </summary>
      public static int ElapsedMonthsTo(this DateTime start, DateTime end)
      {
         if (end < start)
         {
            throw new ArgumentException(@"End date must be greater than start date", nameof(end));
         }

         if (start.Year == end.Year && start.Month == end.Month)
         {
            return 0;
         }

         var pointer = new DateTime(start.Date.Ticks);
         int consumedMonthCount = 0;
         int currentMonth = pointer.Month;
         while (pointer <= end)
         {
            if (pointer.Month != currentMonth)
            {
               currentMonth = pointer.Month;
               consumedMonthCount++;
            }

            pointer = pointer.AddDays(1);
         }
         return  consumedMonthCount;
      }
   }
}
