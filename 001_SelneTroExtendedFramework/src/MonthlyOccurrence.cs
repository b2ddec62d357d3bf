namespace SelneTro.ExtendedFramework
{
    /// <summary>
    /// Occurrence of a weekday within a month; the value of each numbered member is its occurrence.
    /// </summary>
    public enum MonthlyOccurrence
    {
        First = 1,
        Second = 2,
        Third = 3,
        Fourth = 4,
        Last = 5
    }
}
