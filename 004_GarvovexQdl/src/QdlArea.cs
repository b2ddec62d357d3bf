/*
 * Regions a QdlMember's Area can name; unset members stay TBD, zero.
 */
namespace Garvovex.Qdl
{
    public enum QdlArea
    {
        TBD = 0,
        Body,
        ActiveCaption,
        InactiveCaption,
        PlotArea,
        Legend,
        Title,
        Text,
        Axis
    }
}
