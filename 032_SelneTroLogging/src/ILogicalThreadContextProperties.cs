namespace SelneTro.Logging
{
    /// <summary>
    /// The properties of log4net's LogicalThreadContext, as IProperties.
    /// </summary>
    public interface ILogicalThreadContextProperties : IProperties
    {
    }
}
