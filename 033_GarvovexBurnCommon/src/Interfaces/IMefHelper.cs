/*
 * Adds composition assembly catalogs and fills an object's imports, passing the flow tools and
 * message helper along.
 */
using System.ComponentModel.Composition.Hosting;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IMefHelper
    {
        void AddAssemblyCatalog(AssemblyCatalog assemblyCatalog);
        void SatisfyImports(object o, IFlowTools flowTools, IMessageHelper messageHelper);
    }
}
