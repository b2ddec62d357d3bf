namespace SelneTro.Logging
{
    /// <summary>
    /// The properties of log4net's ThreadContext, as IProperties.
    /// </summary>
    public interface IThreadContextProperties : IProperties
    {
    }
}
