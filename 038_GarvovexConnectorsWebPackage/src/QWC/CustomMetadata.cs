/*
 * Tags each whitelisted table with one of four shared markers, whose only content is whether that
 * table counts toward add-data.
 */
namespace Garvovex.Connectors.WebPackage.QWC
{
    internal class CustomMetadata
    {
        internal bool IncludeInAddData { get; }

        private CustomMetadata() { }

        private CustomMetadata(bool includeInAddData)
        {
            IncludeInAddData = includeInAddData;
        }

        internal static readonly CustomMetadata None = new CustomMetadata();
        internal static readonly CustomMetadata AddData = new CustomMetadata(true);
        /// <summary>
        /// AddDataMaybe carries true, so every check treats it exactly like AddData, while
        /// AddDataBlocked carries false, like None.
        /// </summary>
        internal static readonly CustomMetadata AddDataMaybe = new CustomMetadata(true);
        internal static readonly CustomMetadata AddDataBlocked = new CustomMetadata(false);
    }
}
