/*
 * Specializes DataPager for hypercubes: it takes only paths ending in /qHyperCubeDef and fetches
 * each batch of pages through GetHyperCubeDataAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Garvovex.Engine.Communication;

namespace Garvovex.Engine
{
    public class HyperCubePager : DataPager
    {
        public HyperCubePager(GenericObject pagerContainer, string path) : base(pagerContainer, path)
        {
            // Runs after the base constructor has received the path, so a wrong suffix is rejected
            // only then, with an ArgumentException that names the path parameter.
            if (!path.EndsWith("/qHyperCubeDef"))
                throw new ArgumentException("Path \"" + path + "\" must end with \"/qHyperCubeDef\".", "path");
        }

        protected override Task<IEnumerable<NxDataPage>> GetDataAsync(GenericObject o, AsyncHandle asyncHandle,
            string path, IEnumerable<NxPage> pages)
        {
            return o.GetHyperCubeDataAsync(asyncHandle, path, pages);
        }
    }
}
