using System;
using System.Collections.Generic;

namespace Garvovex.Engine
{
  /// <summary>
  /// Interface for holding properties for object ‘alerts’.
  /// @version v11.1.1
  /// </summary>
  [ValueClass]
  public class Alert : IAlert
  {
    /// <summary>
    /// The script to be executed when the alert is ‘triggered’.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qAction")]
    public AlertActionDef Action
    {
      get { return _action; }
      set { _action = value; }
    }

    private AlertActionDef _action;

    /// <summary>
    /// A conditional expression that should be satisfied before the query is evaluated.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qCondition")]
    public CompositeCondition Condition
    {
      get { return _condition; }
      set { _condition = value; }
    }

    private CompositeCondition _condition;

    /// <summary>
    /// The conditions under which the alert should be evaluated.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qTriggers")]
    public AlertTriggers Triggers
    {
      get { return _triggers; }
      set { _triggers = value; }
    }

    private AlertTriggers _triggers;

    /// <summary>
    /// A comment to be stored along with the alert definition.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qComment")]
    public string Comment
    {
      get { return _comment; }
      set { _comment = value; }
    }

    /// <summary>
    /// Free text; it is stored with the alert and is not evaluated.
    /// </summary>
    private string _comment;

    /// <summary>
    /// When false the alert is inactive.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qEnabled")]
    public bool Enabled
    {
      get { return _enabled; }
      set { _enabled = value; }
    }

    /// <summary>
    /// Defaults to false, so a newly built Alert is inactive until Enabled is set.
    /// </summary>
    private bool _enabled;

  }

  /// <summary>
  /// Interface for the 'PopupProperties' class.
  /// @version v11.1.1
  /// </summary>
  [ValueClass]
  public class PopupProperties : IPopupProperties
  {
    [Newtonsoft.Json.JsonProperty("qLayout")]
    public PopupLayoutDef Layout
    {
      get { return _layout; }
      set { _layout = value; }
    }

    private PopupLayoutDef _layout;
  }

  /// <summary>
  /// Interface for hloding properties for versions prior to Garvovex Sense OP6.35.
  /// @version v11.1.1
  /// </summary>
  [ValueClass]
  public class PublisherSchedule : IPublisherSchedule
  {
    /// <summary>
    /// Schedule mode.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qMode")]
    public ScheduleMode Mode
    {
      get { return _mode; }
      set { _mode = value; }
    }

    private ScheduleMode _mode;

    /// <summary>
    /// Start time.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qStartTime")]
    public string StartTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }

    /// <summary>
    /// Kept as an unparsed string; no time format is checked here.
    /// </summary>
    private string _startTime;

    /// <summary>
    /// Weekdays for weekly schedule.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qWeekdays")]
    public IEnumerable<bool> Weekdays
    {
      get { return _weekdays; }
      set { _weekdays = value; }
    }

    /// <summary>
    /// Weekdays, Months and MonthDays are boolean masks with no length checks and null defaults;
    /// how index positions map to days or months is not defined here.
    /// </summary>
    private IEnumerable<bool> _weekdays;

    /// <summary>
    /// Months for custom schedule.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qMonths")]
    public IEnumerable<bool> Months
    {
      get { return _months; }
      set { _months = value; }
    }

    private IEnumerable<bool> _months;

    /// <summary>
    /// Days of a month for custom schedule.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qMonthDays")]
    public IEnumerable<bool> MonthDays
    {
      get { return _monthDays; }
      set { _monthDays = value; }
    }

    private IEnumerable<bool> _monthDays;

    /// <summary>
    /// For monthly and custom schedule: [i] == true: Last day of each selected month, [i] == false: The i:th day of each selected month.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qMonthInternal")]
    public IEnumerable<bool> MonthInternal
    {
      get { return _monthInternal; }
      set { _monthInternal = value; }
    }

    /// <summary>
    /// Each index selects between the last day and the i-th day of the selected months.
    /// </summary>
    private IEnumerable<bool> _monthInternal;

    /// <summary>
    /// Daily interval (1 = Every day, 2 = Every other day, ...).
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qDailyCounter")]
    public int DailyCounter
    {
      get { return _dailyCounter; }
      set { _dailyCounter = value; }
    }

    /// <summary>
    /// Defaults to 0, which falls outside the documented 1-based interval, so callers building
    /// daily schedules are expected to set it.
    /// </summary>
    private int _dailyCounter;

    /// <summary>
    /// For hourly schedule, Start minutes.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qHourlyMinutesCounter")]
    public int HourlyMinutesCounter
    {
      get { return _hourlyMinutesCounter; }
      set { _hourlyMinutesCounter = value; }
    }

    private int _hourlyMinutesCounter;

    /// <summary>
    /// For weekly schedule, Weekly interval (1 = Every week, 2 = Every other week, ...).
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qWeeklyCounter")]
    public int WeeklyCounter
    {
      get { return _weeklyCounter; }
      set { _weeklyCounter = value; }
    }

    /// <summary>
    /// Defaults to 0, like DailyCounter, while the documented intervals start at 1.
    /// </summary>
    private int _weeklyCounter;

    /// <summary>
    /// For monthly and custom schedule, With day numbers (Otherwise: With weekday names).
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qMonthlyDays")]
    public bool MonthlyDays
    {
      get { return _monthlyDays; }
      set { _monthlyDays = value; }
    }

    private bool _monthlyDays;
  }

  /// <summary>
  /// Thumbnail settings.
  /// @version v11.1.1
  /// </summary>
  [ValueClass]
  public class ThumbNailSettings : IThumbNailSettings
  {
    /// <summary>
    /// Thumbnail type to use.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qType")]
    public ThumbNailType Type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// Defaults to THUMBNAIL_OPENINGSHEET, so ImagePath has no effect until Type is changed.
    /// </summary>
    private ThumbNailType _type = ThumbNailType.THUMBNAIL_OPENINGSHEET;

    /// <summary>
    /// A value to adjust the horizontal position.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qHorizontalAdjust")]
    public byte HorizontalAdjust
    {
      get { return _horizontalAdjust; }
      set { _horizontalAdjust = value; }
    }

    private byte _horizontalAdjust;

    /// <summary>
    /// A value to adjust the vertical position.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qVerticalAdjust")]
    public byte VerticalAdjust
    {
      get { return _verticalAdjust; }
      set { _verticalAdjust = value; }
    }

    private byte _verticalAdjust;

    /// <summary>
    /// Image stretch mode to use.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qImgStretch")]
    public ImageStretchMode ImgStretch
    {
      get { return _imgStretch; }
      set { _imgStretch = value; }
    }

    /// <summary>
    /// Defaults to IMAGE_FILLASPECT, the same default CellImageStyle uses.
    /// </summary>
    private ImageStretchMode _imgStretch = ImageStretchMode.IMAGE_FILLASPECT;
    /// <summary>
    /// Path to the image file to use when Type is ‘THUMNAIL_USEDEFINEDIMAGE’.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qImagePath")]
    public string ImagePath
    {
      get { return _imagePath; }
      set { _imagePath = value; }
    }

    private string _imagePath;

  }
}
