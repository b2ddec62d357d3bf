namespace Garvovex.Engine
{
  /// <summary>
  ///  This enumerator defines border effects.
  /// </summary>
  public enum BorderEffect
  {
    /// <summary>
    ///  0 - Thin 3D border when pen width is 0. Otherwise same as DEPRESSED.
    /// </summary>
    BITMAP,
    /// <summary>
    ///  1 - Depressed border.
    /// </summary>
    DEPRESSED,
    /// <summary>
    ///  2 - Raised border.
    /// </summary>
    RAISED,
    /// <summary>
    ///  3 - Thick raised border.
    /// </summary>
    WALLED,
    /// <summary>
    ///  4 - Thick raised extreme border.
    /// </summary>
    WALLED2,
    /// <summary>
    ///  5 - Thin walled extreme border.
    /// </summary>
    WALLED3,
    /// <summary>
    ///  6 - Thin flat border.
    /// </summary>
    FLAT,
    /// <summary>
    ///  This is not a border effect, but used for limit checking.
    /// </summary>
    LAST_BORDER_EFFECT,
  };
}
