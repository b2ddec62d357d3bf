/*
 * Follows the same pattern for a "fieldlist" object over GenericObjectList: typed wrappers around
 * the base members, with response hooks producing FieldList layout and property types.
 */
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;
using System.Threading.Tasks;

namespace SelneTro.Client
{
    public class FieldList : GenericObjectList, IFieldList
    {
        private bool _disposed = false;

        public FieldList(int handle) : base(handle) { }

        /// <summary>
        /// The getter's cast assumes the stored object came from OnGetPropertiesAsync.
        /// </summary>
        public new FieldListProperties Properties
        {
            get { return (FieldListProperties)base.Properties; }
            set { base.Properties = value; }
        }
        public new FieldListLayout Layout
        {
            get { return (FieldListLayout)base.Layout; }
        }

        public new Task<FieldListProperties> GetPropertiesAsync()
        {
            // ContinueWith runs whatever the outcome, so a faulted or canceled base task makes
            // task.Result throw and faults this task.
            return base.GetPropertiesAsync().ContinueWith((task) => (FieldListProperties)task.Result);
        }

        public new Task<FieldListLayout> GetLayoutAsync()
        {
            return base.GetLayoutAsync().ContinueWith((task) => (FieldListLayout)task.Result);
        }

        protected override GenericObjectLayout OnGetLayoutAsync(Response response)
        {
            return this.OnGetLayoutAsync<FieldListLayout>(response);
        }

        protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
        {
            return this.OnGetPropertiesAsync<FieldListProperties>(response);
        }

        /// <summary>
        /// Registration under "fieldlist" happens only when this static constructor runs, on first
        /// use of FieldList.
        /// </summary>
        static FieldList()
        {
            QixClassBase.RegisterQixSubTypeInternal<FieldList>("fieldlist");
        }

        protected override void Dispose(bool disposing)
        {
            if (this._disposed == false)
            {
                // The flag is set before calling the base, so a second call returns early.
                this._disposed = true;
                base.Dispose(disposing);
            }
        }

        protected override GenericObject OnGetMasterObjectAsync(Response response)
        {
            // The master object comes from the "qReturn" field of the response.
            return response.Result<FieldList>("qReturn");
        }
    }
}
