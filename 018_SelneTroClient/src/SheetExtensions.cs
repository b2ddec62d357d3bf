/*
 * Obsolete helpers that edit a sheet cell's placement and content and find cells in a sheet's
 * Properties.Cells. A cell covers columns Col through Col+Colspan-1 and rows Row through
 * Row+Rowspan-1, and the position lookups test that half-open range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [Obsolete("Use GenericObject.Properties to modify sheet definition.")]
    public static class SheetExtensions
    {
        [Obsolete("Use GenericObject.Properties to modify sheet definition.")]
        public static void SetPosition(this ISheetCell source, int col, int row)
        {
            source.Col = col;
            source.Row = row;
        }

        [Obsolete("Use GenericObject.Properties to modify sheet definition.")]
        public static void SetSize(this ISheetCell source, int width, int height)
        {
            source.Colspan = width;
            source.Rowspan = height;
        }

        [Obsolete("Use GenericObject.Properties to modify sheet definition.")]
        public static void SetBounds(this ISheetCell source, Rect rect)
        {
            // Maps Rect's Left to the column, Top to the row, Width to the colspan and Height to
            // the rowspan.
            source.SetBounds(rect.Left, rect.Top, rect.Width, rect.Height);
        }

        [Obsolete("Use GenericObject.Properties to modify sheet definition.")]
        public static void SetBounds(this ISheetCell source, int col, int row, int width, int height)
        {
            source.SetPosition(col, row);
            source.SetSize(width, height);
        }

        [Obsolete("Use GenericObject.Properties to modify sheet definition.")]
        public static void SetContent(this ISheetCell source, IGenericObject genericObject)
        {
            // Copies the object's layout Id into Name and its layout Type into Type. That Name is
            // the value CellFor later matches against.
            NxInfo layoutInfo = genericObject.Layout.Info;
            source.Name = layoutInfo.Id;
            source.Type = layoutInfo.Type;
        }

        [Obsolete("Use GenericObject.Properties to modify sheet definition.")]
        public static ISheetCell CellFor(this ISheet source, IGenericObject genericObject)
        {
            // Finds a cell whose Name equals the object's layout Id. It returns null when none
            // match and the first match when several do. A null Id throws when Equals is called on
            // it.
            string id = genericObject.Layout.Info.Id;
            return source.Properties.Cells.FirstOrDefault(cell => id.Equals(cell.Name));
        }

        [Obsolete("Use GenericObject.Properties to modify sheet definition.")]
        public static ISheetCell CellAt(this ISheet source, int col, int row)
        {
            // SingleOrDefault yields null for an empty position but throws
            // InvalidOperationException when overlapping cells share that position.
            return source.CellsAt(col, row).SingleOrDefault();
        }

        [Obsolete("Use GenericObject.Properties to modify sheet definition.")]
        public static IEnumerable<ISheetCell> CellsAt(this ISheet source, int col, int row)
        {
            // Half-open test: a cell at Col 2 with Colspan 3 covers columns 2, 3 and 4, so col 5
            // misses it. ToArray materializes the matches at call time.
            return source.Properties.Cells.Where(c => c.Col <= col && (c.Col + c.Colspan) > col && c.Row <= row && (c.Row + c.Rowspan) > row).ToArray();
        }
    }
}
