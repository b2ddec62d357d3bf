/*
 * Describes a recurring schedule as JSON-mapped fields: a mode, a start time string, per-period
 * bool flags and interval counters.
 */
using System;
using System.Collections.Generic;
using Garvovex.Engine.Internal;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
  [ValueClass]
  public interface IPublisherSchedule
  {
    [JsonProperty("qMode")]
    ScheduleMode Mode { get; set; }

    [JsonProperty("qStartTime")]
    String StartTime { get; set; }

    /// <summary>
    /// The bool sequences have no fixed length here, so their count and indexing are up to whoever
    /// fills them.
    /// </summary>
    [JsonProperty("qWeekdays")]
    IEnumerable<bool> Weekdays { get; set; }

    [JsonProperty("qMonths")]
    IEnumerable<bool> Months { get; set; }

    [JsonProperty("qMonthDays")]
    IEnumerable<bool> MonthDays { get; set; }

    [JsonProperty("qMonthInternal")]
    IEnumerable<bool> MonthInternal { get; set; }

    [JsonProperty("qDailyCounter")]
    int DailyCounter { get; set; }

    [JsonProperty("qHourlyMinutesCounter")]
    int HourlyMinutesCounter { get; set; }

    [JsonProperty("qWeeklyCounter")]
    int WeeklyCounter { get; set; }

    [JsonProperty("qMonthlyDays")]
    bool MonthlyDays { get; set; }
  }

  /// <summary>
  /// SCHEDULE_NONE is 0, so an unset Mode reads as no schedule.
  /// </summary>
  public enum ScheduleMode
  {
    SCHEDULE_NONE = 0,
    SCHEDULE_ONCE = 1,
    SCHEDULE_HOURLY = 2,
    SCHEDULE_DAILY = 3,
    SCHEDULE_WEEKLY = 4,
    SCHEDULE_MONTHLY = 5,
  }
}
