using SelneTro.Communication;

namespace Garvovex.Engine.Communication.IocOverride
{
  /// <summary>
  ///   It will not make attempt to use an external dns-service for initializing it localhost-info
  /// </summary>
  internal class SafeDns : DnsHandler
  {
    /// <summary>
    /// One shared instance is returned for every call, so no name lookup ever runs.
    /// </summary>
    private static readonly LocalHostInfo DefaultLocalhostInfo=new LocalHostInfo("localhost" );

    public SafeDns(ILocalHostInfoPersistence localHostInfoPersistence) : base(localHostInfoPersistence)
    {
    }

    /// <summary>
    /// Overrides the base lookup to skip any external name service.
    /// </summary>
    protected override LocalHostInfo GetLocalHostInfo()
    {
      return DefaultLocalhostInfo;
    }
  }
}
