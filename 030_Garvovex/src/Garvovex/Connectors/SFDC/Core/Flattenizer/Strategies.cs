namespace Garvovex.Connectors.SFDC.Core.Flattenizer
{
    /// <summary>
    /// How flattened child rows are tied to their parent row: Key adds PK_ and FK_ columns and keeps
    /// the child rows; DoNotInjectPrimaryAndForeingKeys adds no keys and drops them.
    /// </summary>
    public enum RelationStrategy
    {
        Key,
        DoNotInjectPrimaryAndForeingKeys,
    }

    /// <summary>
    /// What a record does when a field is added under a name it already holds.
    /// </summary>
    public enum UniqFieldNameStrategy
    {
        Exception,
        Rewrite,
        Skip,
    }
}
