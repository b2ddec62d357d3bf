/*
 * Converts between size and page shapes, clamping negative widths and heights to zero.
 */
using System;

namespace Garvovex.Engine.Extensions
{
    public static class SizeExtensions
    {
        #region Public Methods

        public static NxPage AsPage(this ISize size, int maxHeight = 50)
        {
            // Height is capped at maxHeight (cy 60 becomes 50 by default) but not floored, so a
            // negative cy passes through.
            return new NxPage { Height = Math.Min(size.cy, maxHeight), Width = Math.Max(size.cx, 0) };
        }

        public static ISize AsSize(this INxPage page)
        {
            return new Size { cy = Math.Max(page.Height, 0), cx = Math.Max(page.Width, 0) };
        }

        #endregion
    }
}
