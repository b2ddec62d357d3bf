namespace SelneTro.Logging
{
    /// <summary>
    /// A class that logs through a facility logger of its own (see Loggable).
    /// </summary>
    public interface ILoggable
    {
    }
}
