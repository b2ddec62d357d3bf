/*
 * Names the targets a proxied request can be routed to; Unknown is zero, so an unset value reads
 * as Unknown.
 */
namespace SelneTro.Common.Communication.Proxy
{
	public enum ProxyRouteType
	{
		Unknown,
		Proxy,
		CentralRepository,
		LocalRepository,
		SpecificRepository,
		EngineRepository,
		Engine,
		DataPrepService,
		PrintingService,
		ChartSharingService
	}
}
