namespace SelneTro.Logging
{
    /// <summary>
    /// The properties of log4net's GlobalContext, as IProperties.
    /// </summary>
    public interface IGlobalContextProperties : IProperties
    {
    }
}
