/*
 * Keeps a generic object's field list in step with a linked current-selection object: assigning
 * CurrentSelections subscribes to its Changed event and rebuilds Properties.Fields, one
 * single-field hypercube per selected field, on every change. Field names map to hypercube paths
 * by position, /fields/{index}/qHyperCubeDef, and that mapping is recomputed on each lookup, which
 * also rewrites Fields if they no longer match the selection. Sizes, data pages, pagers and app
 * fields are then fetched by name or index through those paths. CurrentSelections must be assigned
 * before any name or count lookup, because names are read from it directly.
 */
using System;
using Garvovex.Engine;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Garvovex.Engine.Communication.IO;
using Newtonsoft.Json.Linq;

namespace SelneTro.Client
{
    public class ExtendedCurrentSelection : GenericObject, IExtendedCurrentSelection
	{
	    private ICurrentSelection _currentSelections;

	    /// <summary>
	    /// The setter requires a non-null value because it subscribes to it unconditionally. It
	    /// detaches the handler from any previous object first, so the old selection stops updating
	    /// this one, then runs the handler once to sync Fields immediately.
	    /// </summary>
	    internal ICurrentSelection CurrentSelections
	    {
	        get { return _currentSelections; }
	        set
	        {
	            if (_currentSelections != null)
	                _currentSelections.Changed -= CurrentSelectionsOnChanged;
	            _currentSelections = value;
                _currentSelections.Changed += CurrentSelectionsOnChanged;
                CurrentSelectionsOnChanged(this, EventArgs.Empty);
	        }
	    }

	    /// <summary>
	    /// Rebuilds Fields from scratch on each change inside the SuspendedLayout scope; ToList
	    /// captures the names at that moment, so the stored list does not re-read the selection
	    /// later.
	    /// </summary>
	    private void CurrentSelectionsOnChanged(object sender, EventArgs eventArgs)
	    {
            using (SuspendedLayout)
            {
                Properties.Fields = GetSelectedFieldDefs().ToList();
            }
	    }

        public ExtendedCurrentSelection(int handle) : base(handle)
		{
		}
		/// <summary>
		/// Registers this type under the extendedcurrentselection subtype; a static constructor
		/// runs once, before the class is first used.
		/// </summary>
		static ExtendedCurrentSelection()
		{
			RegisterQixSubTypeInternal<ExtendedCurrentSelection>("extendedcurrentselection");
		}

		public new ExtendedCurrentSelectionProperties Properties
		{
		    get { return (ExtendedCurrentSelectionProperties) base.Properties; }
		    set { base.Properties = value; }
		}

		public new ExtendedCurrentSelectionLayout Layout => (ExtendedCurrentSelectionLayout)base.Layout;

 		/// <summary>
 		/// The continuation reads task.Result, so a faulted base task yields a faulted returned
 		/// task carrying an AggregateException, and the cast fails if the base produced another
 		/// properties type.
 		/// </summary>
 		public new Task<ExtendedCurrentSelectionProperties> GetPropertiesAsync()
		{
			return base.GetPropertiesAsync().ContinueWith((task) => (ExtendedCurrentSelectionProperties)task.Result);
		}

		public new Task<ExtendedCurrentSelectionLayout> GetLayoutAsync()
		{
			return base.GetLayoutAsync().ContinueWith((task) => (ExtendedCurrentSelectionLayout)task.Result);
		}

		protected override GenericObjectLayout OnGetLayoutAsync(Response response)
		{
			return base.OnGetLayoutAsync<ExtendedCurrentSelectionLayout>(response);
		}

		protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
		{
			return base.OnGetPropertiesAsync<ExtendedCurrentSelectionProperties>(response);
		}

		/// <summary>
		/// For example, index 2 gives /fields/2/qHyperCubeDef; the index is not checked here.
		/// </summary>
		private string GetFieldPath(int index)
		{
		    return $"/fields/{index}/qHyperCubeDef";
		}

        /// <summary>
        /// A name absent from the current selection makes the dictionary indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private string GetFieldPath(string fieldName)
        {
            return GetFieldPathDictionary()[fieldName];
        }

        /// <summary>
        /// Both members rebuild the dictionary on each access, so reading them may also resync
        /// Fields.
        /// </summary>
        public IEnumerable<string> FieldNames => GetFieldPathDictionary().Keys;

        public int Count => GetFieldPathDictionary().Count;

        /// <summary>
        /// Example: selections Region then Year give Region mapped to /fields/0/qHyperCubeDef and
        /// Year to /fields/1/qHyperCubeDef. ToDictionary throws ArgumentException if a field
        /// appears twice in the selection. The comparison uses each def's first field of its first
        /// dimension, which is where GetSelectedFieldDefs puts the name.
        /// </summary>
        private Dictionary<string, string> GetFieldPathDictionary()
        {
            var paths = GetSelectedFieldNames().ToArray();
            var fieldNames = Properties.Fields.Select(def => def.HyperCubeDef.Dimensions.First().Def.FieldDefs.First()).ToArray();

            var newPathsDictionary = paths.Select((name, i) => new {Index = i, FieldName = name})
                .ToDictionary(arg => arg.FieldName, arg => GetFieldPath(arg.Index));
            
            // The returned paths are built from the selection, so Fields is rewritten whenever
            // order or membership differs, keeping each index path pointing at the matching field.
            if (!paths.SequenceEqual(fieldNames))
                using (SuspendedLayout)
                {
                    Properties.Fields = GetSelectedFieldDefs().ToList();
                }
            
            return newPathsDictionary;
        }

        /// <summary>
        /// Membership is checked first, which may also resync Fields. The layout container is then
        /// matched by the FallbackTitle of its first dimension, and First throws
        /// InvalidOperationException if no layout entry matches.
        /// </summary>
        public Size Size(string fieldName)
        {
            if (!GetFieldPathDictionary().ContainsKey(fieldName))
                throw new ArgumentOutOfRangeException(nameof(fieldName));
            return Layout.Fields
                .First(container => container.HyperCube.DimensionInfo.First().FallbackTitle.Equals(fieldName))
                .HyperCube.Size;
        }

	    /// <summary>
	    /// Valid indices run from 0 to Count minus 1, where Count comes from the current selection
	    /// rather than from Layout.Fields.
	    /// </summary>
	    public Size Size(int index)
        {
            if (index < 0 || index >= Count)
                throw new ArgumentOutOfRangeException(nameof(index));
            return Layout.Fields.ElementAt(index)
                .HyperCube.Size;
        }

	    public IEnumerable<NxDataPage> GetSelectedData(string fieldName, IEnumerable<NxPage> pages)
        {
            return GetHyperCubeData(GetFieldPath(fieldName), pages);
        }

	    public IEnumerable<NxDataPage> GetSelectedData(int index, IEnumerable<NxPage> pages)
        {
            return GetHyperCubeData(GetFieldPath(index), pages);
        }

	    public DataPager GetSelectedDataPager(string fieldName)
        {
            return GetHyperCubePager(GetFieldPath(fieldName));
        }

	    public DataPager GetSelectedDataPager(int index)
        {
            return GetHyperCubePager(GetFieldPath(index));
        }

        private IEnumerable<string> GetSelectedFieldNames()
        {
            return _currentSelections.Layout.SelectionObject.Selections.Select(item => item.Field);
        }

        private IEnumerable<SingleFieldContainerDef> GetSelectedFieldDefs()
        {
            return GetSelectedFieldNames()
                .Select(fieldName => new SingleFieldContainerDef
                {
                    HyperCubeDef = new HyperCubeDef
                    {
                        Dimensions = new[]
                        {
                            new NxDimension
                            {
                                Def = new NxInlineDimensionDef{FieldDefs = new[] {fieldName }}
                            }
                        }
                    }
                });
        }

        public IAppField GetField(string fieldName)
        {
            return Session.App.GetAppField(fieldName, false, 20, null);
        }

        /// <summary>
        /// Select is deferred: the names are fixed when FieldNames is read, but each GetAppField
        /// call runs only when the result is enumerated.
        /// </summary>
        public IEnumerable<IAppField> GetFields()
        {
            return FieldNames.Select(fieldName => Session.App.GetAppField(fieldName, false, 20, null));
        }

        /// <summary>
        /// Reads the master object from the qReturn entry of the response as this type.
        /// </summary>
        protected override GenericObject OnGetMasterObjectAsync(Response response)
		{
			return response.Result<ExtendedCurrentSelection>("qReturn");
		}

		#region Dispose Pattern

		private bool _disposed;

		/// <summary>
		/// The flag makes repeated calls return early, so the handler is removed and base.Dispose
		/// runs only once.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (_disposed)
				return;

			_disposed = true;
			if (_currentSelections != null)
				_currentSelections.Changed -= CurrentSelectionsOnChanged;
			base.Dispose(disposing);
		}


		#endregion
	}	
}
