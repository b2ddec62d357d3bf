/*
 * Gathers assembly catalogs into one lazily created aggregate catalog. Every constructor adds this
 * assembly's catalog first. SatisfyImports builds a container over the aggregate and registers the
 * given flow tools and message helper as parts. It then fills the imports of the target object.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using Garvovex.Burn.Common.Interfaces;


namespace Garvovex.Burn.UI.Common.Logic
{
    public class MefHelper : IMefHelper
    {
        private AggregateCatalog _aggregateCatalog;

        private AggregateCatalog AggregateCatalog
        {
            get
            {
                // Creating the catalog on first use means AddAssemblyCatalog works whichever
                // constructor ran.
                _aggregateCatalog = _aggregateCatalog ?? new AggregateCatalog();
                return _aggregateCatalog;
            }
        }

        /// <summary>
        /// The chained call adds this assembly first, then the extra catalogs. A null sequence
        /// makes the foreach throw.
        /// </summary>
        public MefHelper(IEnumerable<AssemblyCatalog> additionalCatalogs)
            : this()
        {
            foreach (AssemblyCatalog catalog in additionalCatalogs)
            {
                AddAssemblyCatalog(catalog);
            }
        }

        public MefHelper()
        {
            AssemblyCatalog thisAssembly = new AssemblyCatalog(typeof (MefHelper).Assembly);
            AddAssemblyCatalog(thisAssembly);
        }
        

        public void AddAssemblyCatalog(AssemblyCatalog assemblyCatalog)
        {
            AggregateCatalog.Catalogs.Add(assemblyCatalog);
        }

        public void SatisfyImports(object o, IFlowTools flowTools, IMessageHelper messageHelper)
        {
            // This reads the field directly. The constructors have already created it through the
            // property. Each call makes a new container, so parts it creates are not reused later.
            var container = new CompositionContainer(_aggregateCatalog);
            System.ComponentModel.Composition.AttributedModelServices.ComposeParts(container, flowTools, messageHelper);
            container.SatisfyImportsOnce(o);
        }
    }
}
