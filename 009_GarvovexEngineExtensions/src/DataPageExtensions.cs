/*
 * Extension helpers that flatten a data page's matrix of rows into one lazy sequence of cells, for
 * a single page or many pages, or map each row through a caller's function.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Engine.Extensions
{
    public static class DataPageExtensions
    {
        public static IEnumerable<T> Transform<T>(this NxDataPage source, Func<NxCellRows, T> transform)
        {
            return source.Matrix.Select(transform);
        }

        public static IEnumerable<NxCell> AllCells(this NxDataPage source)
        {
            return source.Matrix.SelectMany(rows => rows);
        }

        public static IEnumerable<NxCell> AllCells(this IEnumerable<NxDataPage> source)
        {
            return source.SelectMany(AllCells);
        }

        public static bool IsNumeric(this NxCell source)
        {
            // A cell counts as numeric only when its Num is not NaN.
            return !double.IsNaN(source.Num);
        }
    }

}
