/*
 * Holds shared string constants: custom X- request header names in RequestHeaders, and the
 * connector's display name and host product name in StringConstants. These are compile-time
 * constants, so assemblies that reference them copy the value in when built and must be rebuilt
 * after a change.
 */
namespace Garvovex.Connectors.DataMarket
{
    public static class RequestHeaders
    {
        public const string SelneTroSessionId = "X-SelneTro-Session-ID";
        public const string GarvovexUserId = "X-Garvovex-User-Id";
        public const string GarvovexCustomerKey = "X-Garvovex-Customer-Key";
        public const string SelneTroLicenseId = "X-SelneTro-License-Id";
        public const string GarvovexCloudJwt = "X-Garvovex-Cloud-JWT";
        public const string GarvovexDeploymentType = "X-Garvovex-Deployment-Type";
        public const string DatamarketSecretKey = "X-DataMarket-Secret-Key";
    }

    public static class StringConstants
    {
        public const string ConnectorName = "Garvovex DataMarket Connector";
        public const string HostProductname = "SelneTro";
    }
}
