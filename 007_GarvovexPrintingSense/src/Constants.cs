/*
 * Holds fixed path prefixes, default limits and image-size thresholds, and reads tuning values
 * from the application settings. Each property reads its setting again every time it is accessed,
 * since nothing is cached. A missing or unparsable setting falls back to its default constant, and
 * a parsed value is clamped into the property's allowed range.
 */
namespace Garvovex.Printing.Sense
{
#region using

using System;
using System.Configuration;
using System.Globalization;

#endregion

internal static class Constants
{
#region Static Fields

public const string GenericObjectPrefix = @"O\";

public const string FieldPrefix = @"F\";

public const string BookmarkPrefix = @"B\";

public const string SheetPrefix = @"S\";

public const string SnapshotPrefix = @"I\";

public const int DefaultTabPerCore = 2;

public const int DefaultTabPerGb = 1;

public const double DefaultTabMemoryPercentage = 1;

public const int DefaultMaximumTabs = int.MaxValue;

public const int DefaultMaximumZoom = 5;

public const int MaxImageSizeForBestDownscaleOptimization = 15000000;

public const int MaxImageSizeForMinimumDownscaleOptimization = 25000000;

#endregion

#region Properties

/// <summary>
/// A missing or unparsable setting gives 2, and a parsed value below 1 is raised to 1, so "0" or
/// "-3" both yield 1.
/// </summary>
public static int TabPerCore
{
    get
    {
        var value = ConfigurationManager.AppSettings["tabPerCore"];

        int convertedValue;

        // NumberStyles.Any with the invariant culture also accepts forms such as " 1,000 ", which
        // parses as 1000.
        return string.IsNullOrEmpty(value)
               || !int.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out convertedValue)
                   ? DefaultTabPerCore
                   : Math.Max(convertedValue, 1);
    }
}

/// <summary>
/// This follows the same rules as TabPerCore, except that the fallback is 1.
/// </summary>
public static int TabPerGb
{
    get
    {
        var value = ConfigurationManager.AppSettings["tabPerGb"];

        int convertedValue;

        return string.IsNullOrEmpty(value)
               || !int.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out convertedValue)
                   ? DefaultTabPerGb
                   : Math.Max(convertedValue, 1);
    }
}

public static double TabMemoryPercentage
{
    get
    {
        // This reads the "tabMemoryPercentage" key, so this percentage follows a key of its own.
        var value = ConfigurationManager.AppSettings["tabMemoryPercentage"];

        double convertedValue;

        // The value is clamped into [0.1, 1]: "0.05" gives 0.1, "2.5" gives 1, and text that does
        // not parse gives 1.
        return string.IsNullOrEmpty(value)
               || !double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out convertedValue)
                   ? DefaultTabMemoryPercentage
                   : Math.Min(1, Math.Max(convertedValue, 0.1));
    }
}

public static int MaximumTabs
{
    get
    {
        var value = ConfigurationManager.AppSettings["maximumTabs"];

        int convertedValue;

        // The floor is 2, so a setting of "1" yields 2, and an absent setting yields int.MaxValue.
        return string.IsNullOrEmpty(value)
               || !int.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out convertedValue)
                   ? DefaultMaximumTabs
                   : Math.Max(convertedValue, 2);
    }
}

public static int MaximumZoom
{
    get
    {
        var value = ConfigurationManager.AppSettings["maximumZoom"];

        int convertedValue;

        // A parsed value is returned unchanged, zero or negative included, and only a missing or
        // unparsable setting gives 5.
        return string.IsNullOrEmpty(value)
               || !int.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out convertedValue)
                   ? DefaultMaximumZoom
                   : convertedValue;
    }
}

#endregion
}
}
