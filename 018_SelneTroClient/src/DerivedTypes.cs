/*
 * Three classes wrap engine objects addressed by an integer handle and narrow the inherited
 * properties, layout and async getters to their own typed variants. Each parses engine responses
 * through the base class's generic OnGetLayoutAsync and OnGetPropertiesAsync helpers with its own
 * type argument, and the public getters then cast the base results to that type. A static
 * constructor registers each class under a subtype string with RegisterQixSubTypeInternal. Each
 * Dispose override sets a private flag so that repeated calls reach base.Dispose only once.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations;
using SelneTro.JsonRpc;

using IResponse = Garvovex.Engine.Communication.IO.Response;




namespace SelneTro.Client
{
    public class VariableList  : GenericObjectList, IVariableList
    {
        public VariableList(int handle) : base(handle)
        {
        }

        /// <summary>
        /// The getter casts whatever base.Properties holds, so a value of another type there makes
        /// this getter throw InvalidCastException.
        /// </summary>
        public new VariableListProperties Properties 
        { 
            get { return (VariableListProperties) base.Properties; }
            set { base.Properties = value; }
        }
        
        public new VariableListLayout Layout { get { return (VariableListLayout) base.Layout; } }
        
        public new Task<VariableListProperties> GetPropertiesAsync()
        {
            // If the base task faults or is cancelled, task.Result throws an AggregateException,
            // so the returned task ends faulted rather than cancelled.
            return base.GetPropertiesAsync().ContinueWith(task => (VariableListProperties)task.Result);
        }

        public new Task<VariableListLayout> GetLayoutAsync()
        {
            return base.GetLayoutAsync().ContinueWith(task => (VariableListLayout)task.Result);                
        }


         /// <summary>
         /// Passing VariableListLayout as the type argument is what lets the cast in Layout and
         /// GetLayoutAsync succeed for objects loaded through this path.
         /// </summary>
         protected override GenericObjectLayout OnGetLayoutAsync(IResponse response)
        {
            return base.OnGetLayoutAsync<VariableListLayout>(response);
        }

         protected override GenericObjectProperties OnGetPropertiesAsync(IResponse response)
        {
            return base.OnGetPropertiesAsync<VariableListProperties>(response);
        }

        /// <summary>
        /// Private to this class, so it tracks disposal separately from any flag kept by the base
        /// classes.
        /// </summary>
        private bool _disposed;

        protected override void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so base.Dispose is not run twice through this
            // override.
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            base.Dispose(disposing);
        }


        /// <summary>
        /// Reads the "qReturn" entry of the response as a VariableList.
        /// </summary>
        protected override GenericObject OnGetMasterObjectAsync(IResponse response)
        {
            return response.Result<VariableList>("qReturn");
        }
        /// <summary>
        /// C# runs a static constructor once, before the first instance is created or a static
        /// member is used, so the "variablelist" registration happens only after this type is first
        /// touched.
        /// </summary>
        static VariableList()
        {
            RegisterQixSubTypeInternal<VariableList>("variablelist");
        }
    }

    public class Variable : GenericVariable, IVariable
    {
        public Variable(int handle) : base(handle)
        {
        }

        public new VariableProperties Properties 
        { 
            get { return (VariableProperties) base.Properties; }
            set { base.Properties = value; }
        }
        
        public new VariableLayout Layout { get { return (VariableLayout) base.Layout; } }
        
        public new Task<VariableProperties> GetPropertiesAsync()
        {
            return base.GetPropertiesAsync().ContinueWith(task => (VariableProperties)task.Result);
        }

        public new Task<VariableLayout> GetLayoutAsync()
        {
            return base.GetLayoutAsync().ContinueWith(task => (VariableLayout)task.Result);                
        }


         /// <summary>
         /// The return type is GenericVariableLayout, not GenericObjectLayout, because Variable
         /// derives from GenericVariable.
         /// </summary>
         protected override GenericVariableLayout OnGetLayoutAsync(IResponse response)
        {
            return base.OnGetLayoutAsync<VariableLayout>(response);
        }

         protected override GenericVariableProperties OnGetPropertiesAsync(IResponse response)
        {
            return base.OnGetPropertiesAsync<VariableProperties>(response);
        }

        private bool _disposed;

        protected override void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            base.Dispose(disposing);
        }
        /// <summary>
        /// Registers this class for the "variable" subtype once, when the type is first used.
        /// </summary>
        static Variable()
        {
            RegisterQixSubTypeInternal<Variable>("variable");
        }
    }

    public class MasterObject  : VisualizationBase, IMasterObject
    {
        public MasterObject(int handle) : base(handle)
        {
        }

        public new MasterObjectProperties Properties 
        { 
            get { return (MasterObjectProperties) base.Properties; }
            set { base.Properties = value; }
        }
        
        public new MasterObjectLayout Layout { get { return (MasterObjectLayout) base.Layout; } }
        
        public new Task<MasterObjectProperties> GetPropertiesAsync()
        {
            return base.GetPropertiesAsync().ContinueWith(task => (MasterObjectProperties)task.Result);
        }

        public new Task<MasterObjectLayout> GetLayoutAsync()
        {
            return base.GetLayoutAsync().ContinueWith(task => (MasterObjectLayout)task.Result);                
        }


         /// <summary>
         /// Supplies MasterObjectLayout in place of the layout type VisualizationBase would
         /// otherwise build.
         /// </summary>
         protected override GenericObjectLayout OnGetLayoutAsync(IResponse response)
        {
            return base.OnGetLayoutAsync<MasterObjectLayout>(response);
        }

         protected override GenericObjectProperties OnGetPropertiesAsync(IResponse response)
        {
            return base.OnGetPropertiesAsync<MasterObjectProperties>(response);
        }

        private bool _disposed;

        protected override void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            base.Dispose(disposing);
        }


        /// <summary>
        /// Reads "qReturn" as a MasterObject, so the returned object has the same class as this
        /// one.
        /// </summary>
        protected override GenericObject OnGetMasterObjectAsync(IResponse response)
        {
            return response.Result<MasterObject>("qReturn");
        }
        static MasterObject()
        {
            RegisterQixSubTypeInternal<MasterObject>("masterobject");
        }
    }
}
