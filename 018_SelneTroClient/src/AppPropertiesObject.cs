/*
 * Wraps an engine object handle as a typed "appprops" object. The overridden response hooks build
 * app-property layout and property types, and the hidden members cast the base results so callers
 * get those types directly.
 */
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;
using System.Threading.Tasks;

namespace SelneTro.Client
{
    public class AppPropertiesObject : GenericObject, IAppPropertiesObject
    {
        private bool _disposed = false;

        public AppPropertiesObject(int handle) : base(handle) { }

        /// <summary>
        /// The getter's cast only holds while the stored value is an AppPropertiesObjectProperties,
        /// as built by OnGetPropertiesAsync below.
        /// </summary>
        public new AppPropertiesObjectProperties Properties
        {
            get { return (AppPropertiesObjectProperties)base.Properties; }
            set { base.Properties = (GenericObjectProperties)value; }
        }
        public new AppPropertiesObjectLayout Layout
        {
            get { return (AppPropertiesObjectLayout)base.Layout; }
        }

        public new Task<AppPropertiesObjectProperties> GetPropertiesAsync()
        {
            // If the base task faults, reading task.Result throws inside the continuation, so the
            // returned task faults too.
            return base.GetPropertiesAsync().ContinueWith((task) => (AppPropertiesObjectProperties)task.Result);
        }

        public new Task<AppPropertiesObjectLayout> GetLayoutAsync()
        {
            return base.GetLayoutAsync().ContinueWith((task) => (AppPropertiesObjectLayout)task.Result);
        }

        protected override GenericObjectLayout OnGetLayoutAsync(Response response)
        {
            return this.OnGetLayoutAsync<AppPropertiesObjectLayout>(response);
        }

        protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
        {
            return this.OnGetPropertiesAsync<AppPropertiesObjectProperties>(response);
        }

        /// <summary>
        /// Runs once before the type is first used, registering it with QixClassBase under
        /// "appprops".
        /// </summary>
        static AppPropertiesObject()
        {
            QixClassBase.RegisterQixSubTypeInternal<AppPropertiesObject>("appprops");
        }

        protected override void Dispose(bool disposing)
        {
            // This guard makes repeated Dispose calls reach the base only once.
            if (this._disposed == false)
            {
                this._disposed = true;
                base.Dispose(disposing);
            }
        }

        protected override GenericObject OnGetMasterObjectAsync(Response response)
        {
            // Reads the "qReturn" entry of the response as an AppPropertiesObject.
            return response.Result<AppPropertiesObject>("qReturn");
        }
    }
}
