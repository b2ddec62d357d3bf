/*
 * Fixed names for six server components, each a literal string. Only the dispatcher's value lacks
 * the trailing Service, so these names cannot be built by appending it.
 */
namespace Garvovex.Burn.Common.Constants
{
    public static class ServiceNameConstants
    {
        public const string Repository = "SelneTroRepositoryService";
        public const string Proxy = "SelneTroProxyService";
        public const string Scheduler = "SelneTroSchedulerService";
        public const string Engine = "SelneTroEngineService";
        public const string ServiceDispatcher = "SelneTroServiceDispatcher";
        public const string Printing = "SelneTroPrintingService";
    }
}
