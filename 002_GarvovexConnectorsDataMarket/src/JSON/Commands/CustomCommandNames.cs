/*
 * Holds the five command names that JsonRequestHandler registers for this connector's own
 * commands; changing a value changes the name the command is registered under.
 */
namespace Garvovex.Connectors.DataMarket.JSON.Commands
{
    public static class CustomCommandNames
    {
        public const string GetInventoryCommand = "getInventory";
        public const string GetDatasetInfoCommand = "getDatasetInfo";
        public const string BuildSelectStatementCommand = "buildSelectStatement";
        public const string GetPreviewDataCommand = "getPreviewData";
        public const string GetLicenseDetailsCommand = "getLicenseDetails";
    }
}
