/*
 * Specializes DataPager for list objects, taking only paths ending in /qListObjectDef and fetching
 * pages through GetListObjectDataAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication;

namespace Garvovex.Engine
{
    public class ListObjectPager : DataPager
    {
        public ListObjectPager(GenericObject pagerContainer, string path) : base(pagerContainer, path)
        {
            if (!path.EndsWith("/qListObjectDef"))
                throw new ArgumentException("Path \"" + path + "\" must end with \"/qListObjectDef\".", "path");
        }

        /// <summary>
        /// Keeps only the first cell of each row that GetAllData yields; a row with no cells makes
        /// First throw InvalidOperationException.
        /// </summary>
        public IEnumerable<NxCell> GetAllCells(int pageSize = 20)
        {
            return GetAllData(pageSize).Select(c => c.First());
        }

        protected override Task<IEnumerable<NxDataPage>> GetDataAsync(GenericObject o, AsyncHandle asyncHandle,
            string path, IEnumerable<NxPage> pages)
        {
            return o.GetListObjectDataAsync(asyncHandle, path, pages);
        }
    }
}
