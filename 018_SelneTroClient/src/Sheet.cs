/*
 * Presents an engine object handle as a sheet, deriving directly from GenericObject and narrowing
 * properties, layout and their async getters to sheet types. The hooks deserialize engine
 * responses as SheetLayout or SheetProperties, so the casts in the public members hold. The master
 * object is read from the response's "qReturn" entry. The static constructor registers the class
 * under "sheet" on first use.
 */
using System.Threading.Tasks;

using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client
{
    public class Sheet : GenericObject, ISheet
    {
        private bool _disposed;

        public Sheet(int handle) : base(handle)
        {
        }

        public new SheetProperties Properties
        {
            get => (SheetProperties) base.Properties;

            set => base.Properties = value;
        }

        public new SheetLayout Layout => (SheetLayout) base.Layout;

        public new Task<SheetProperties> GetPropertiesAsync()
        {
            // If the base task faults, task.Result throws inside the continuation, which faults
            // the returned task.
            return base.GetPropertiesAsync().ContinueWith(task => (SheetProperties) task.Result);
        }

        public new Task<SheetLayout> GetLayoutAsync()
        {
            return base.GetLayoutAsync().ContinueWith(task => (SheetLayout) task.Result);
        }

        protected override GenericObjectLayout OnGetLayoutAsync(Response response)
        {
            return base.OnGetLayoutAsync<SheetLayout>(response);
        }

        protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
        {
            return base.OnGetPropertiesAsync<SheetProperties>(response);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the first call reaches base.Dispose; later calls return here.
            if (_disposed) return;
            _disposed = true;
            base.Dispose(disposing);
        }

        protected override GenericObject OnGetMasterObjectAsync(Response response)
        {
            return response.Result<Sheet>("qReturn");
        }

        static Sheet()
        {
            RegisterQixSubTypeInternal<Sheet>("sheet");
        }
    }
}
