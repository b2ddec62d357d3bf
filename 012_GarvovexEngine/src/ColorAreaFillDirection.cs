namespace Garvovex.Engine
{
  /// <summary>
  ///  The direction of the fill pattern for ColorAreaMode.COLORAREA_GLOSSY.
  /// </summary>
  public enum ColorAreaFillDirection
  {
    /// <summary>
    ///  Horizontal direction.
    /// </summary>
    COLORAREA_HORZ,
    /// <summary>
    ///  Vertical direction.
    /// </summary>
    COLORAREA_VERT,
    /// <summary>
    ///  Diagonal from top left to bottom right.
    /// </summary>
    COLORAREA_DIAGONAL_DOWN,
    /// <summary>
    ///  Diagonal from bottom left to top right.
    /// </summary>
    COLORAREA_DIAGONAL_UP,
    /// <summary>
    ///  From top left to bottom right corner.
    /// </summary>
    COLORAREA_FROM_CORNER,
    /// <summary>
    ///  From the center to the edges.
    /// </summary>
    COLORAREA_FROM_CENTER,
  };
}
