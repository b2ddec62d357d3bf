namespace Garvovex.Engine
{
  /// <summary>
  ///  The pattern used to shade the ColorAreaMode.COLORAREA_GLOSSY color area.
  /// </summary>
  public enum ColorAreaFillPattern
  {
    /// <summary>
    ///  Normal shading using the primary and secondary color and alpha value.
    /// </summary>
    COLORAREA_PATTERN1,
    /// <summary>
    ///  Shading with a lighter color.
    /// </summary>
    COLORAREA_PATTERN2,
    /// <summary>
    ///  Shading with a darker color.
    /// </summary>
    COLORAREA_PATTERN3,
    /// <summary>
    ///  Predefined warm (yellow to pink) colors.
    /// </summary>
    COLORAREA_PATTERN4,
  };
}
