namespace Garvovex.Connectors.SDK.Common.Services
{
    /// <summary>Whether table information read from the source may be kept between requests.</summary>
    public class TableInfoCacheService
    {
        public bool CachingEnabled { get; set; } = true;
    }
}
