/*
 * Extends the SDK source query descriptor with a settable SkipLoading flag. Create wraps a select
 * script with no table name or star syntax and flags its metadata as loaded together with the
 * data.
 */
using Garvovex.Connectors.SDK.Common.Source;

namespace Garvovex.Connectors.Odbc
{
    internal class OdbcSourceQueryDescriptor : SourceQueryDescriptor
    {
        public bool SkipLoading { get; set; }

        public OdbcSourceQueryDescriptor(
          string sourceQuery,
          string tableName = null,
          bool starSyntaxSpecified = false)
          : base(sourceQuery, tableName, starSyntaxSpecified)
        {
        }

        public static OdbcSourceQueryDescriptor Create(string selectSript)
        {
            return new OdbcSourceQueryDescriptor(selectSript) { MetadataLoadedWithData = true };
        }
    }
}
