namespace Garvovex.Engine
{
  /// <summary>
  ///  Different modes of color area.
  /// </summary>
  public enum ColorAreaMode
  {
    /// <summary>
    ///  A solid color.
    /// </summary>
    COLORAREA_SOLID,
    /// <summary>
    ///  The color area is of the same color, but with a luminosity factor applied.
    /// </summary>
    COLORAREA_SINGLE_COLOR,
    /// <summary>
    ///  The color area is a gradient color between two colors.
    /// </summary>
    COLORAREA_DOUBLE_COLORS,
    /// <summary>
    ///  The colors area is shaded or saturated depending on the fill pattern chosen.
    /// </summary>
    COLORAREA_GLOSSY,
  };
}
