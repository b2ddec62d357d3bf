using Garvovex.Engine;
using System.Threading.Tasks;

namespace SelneTro.Client
{
	/// <summary>
	/// Typed wrapper over a generic object whose properties and layout are list-specific
	/// subclasses.
	/// </summary>
	public class GenericObjectList : Garvovex.Engine.GenericObject, SelneTro.Client.IGenericObjectList
    {
        public GenericObjectList(int handle) : base(handle)
        {
        }

        /// <summary>
        /// Use the GetPropertiesAsync method to get the properties of this class.
        /// Use the SetPropertiesAsync to set the properties of this class.
        /// If properties are already enumerated, you may just use the Properties property.
        /// </summary>
        public SelneTro.Client.GenericObjectListProperties Properties
        {
            // This cast throws InvalidCastException if the base holds properties that were not
            // created as GenericObjectListProperties.
            get { return (SelneTro.Client.GenericObjectListProperties)base.Properties; }
            set { base.Properties = value; }
        }

        /// <summary>
        /// Use the GetLayoutAsync method to get the layout of this class.
        /// If layout is already enumerated, you may just use the Layout property.
        /// </summary>
        public SelneTro.Client.GenericObjectListLayout Layout
        {
            get { return (SelneTro.Client.GenericObjectListLayout)base.Layout; }
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        public new Task<SelneTro.Client.GenericObjectListProperties> GetPropertiesAsync()
        {
            // The cast runs inside the continuation. If the base task faults, reading task.Result
            // rethrows as an AggregateException instead of passing the original fault through.
            return base.GetPropertiesAsync().ContinueWith(task => (SelneTro.Client.GenericObjectListProperties)task.Result);
        }

        /// <summary>
        /// Gets the layout.
        /// </summary>
        public new System.Threading.Tasks.Task<SelneTro.Client.GenericObjectListLayout> GetLayoutAsync()
        {
            return base.GetLayoutAsync().ContinueWith(task => (SelneTro.Client.GenericObjectListLayout)task.Result);
        }

        /// <summary>
        /// Called when a response to GetLayoutAsync is received from associative engine, creates the typed layout
        /// </summary>
        protected override Garvovex.Engine.GenericObjectLayout OnGetLayoutAsync(Garvovex.Engine.Communication.IO.Response response)
        {
            // Makes the engine response deserialize into the list layout type, so the cast in
            // Layout holds.
            return base.OnGetLayoutAsync<GenericObjectListLayout>(response);
        }

        /// <summary>
        /// Called when a response to GetPropertiesAsync is received from associative engine, creates the typed properties
        /// </summary>
        protected override Garvovex.Engine.GenericObjectProperties OnGetPropertiesAsync(Garvovex.Engine.Communication.IO.Response response)
        {
            // Same for properties, keeping the cast in the Properties getter valid.
            return base.OnGetPropertiesAsync<GenericObjectListProperties>(response);
        }

        bool _disposed;
        protected override void Dispose(bool disposing)
        {
            // Guards against repeated Dispose calls so base disposal runs at most once.
            if (_disposed) return;
            _disposed = true;
            base.Dispose(disposing);
        }
        protected override GenericObject OnGetMasterObjectAsync(Garvovex.Engine.Communication.IO.Response response)
        {
            // Master objects of a list are read from "qReturn" as GenericObjectList.
            return response.Result<GenericObjectList>("qReturn");
        }

        /// <summary>
        /// The static constructor registers this class under the "genericobjectlist" subtype name
        /// so that engine objects of that type are built as GenericObjectList.
        /// </summary>
        static GenericObjectList()
        {
            Garvovex.Engine.QixClassBase.RegisterQixSubTypeInternal<GenericObjectList>(@"genericobjectlist");
		}
	}
}
