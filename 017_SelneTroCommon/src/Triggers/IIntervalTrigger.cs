namespace SelneTro.Common.Triggers
{
    using System;

    /// <summary>
    /// Trigger that fires every Interval.
    /// </summary>
    public interface IIntervalTrigger : ITrigger, IDisposable
    {
        TimeSpan Interval { get; set; }
    }
}
