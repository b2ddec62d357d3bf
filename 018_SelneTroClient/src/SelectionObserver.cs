/*
 * Tracks current selections through an engine session object whose layout lists the selected
 * fields. Each query reads the layout or properties again, and the blocking methods wait on their
 * async counterparts through GarvovexConnection.AwaitResponse with the session's cancellation
 * token. Changes to the state and to per-field hypercube definitions are made by reading the
 * properties, editing them and writing them back. Reading the selected field names also prunes
 * field definitions for fields with no selection, and the pager path runs that pruning before it
 * looks up or appends a field's hypercube.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Garvovex.Engine;
using Garvovex.Engine.Communication;
using Garvovex.Engine.Communication.IO;
using Newtonsoft.Json.Linq;

namespace SelneTro.Client
{
	public class SelectionObserver : GenericObject, ISelectionObserver
	{
		private bool _disposed;

		public SelectionObserver(int handle)
			: base(handle)
		{
		}

		public new SelectionObserverProperties Properties
		{
			get
			{
				return (SelectionObserverProperties)base.Properties;
			}
			set
			{
				base.Properties = value;
			}
		}

		public new SelectionObserverLayout Layout
		{
			get
			{
				return (SelectionObserverLayout)base.Layout;
			}
		}

		public new Task<SelectionObserverProperties> GetPropertiesAsync()
		{
			return base.GetPropertiesAsync().ContinueWith(task => (SelectionObserverProperties)task.Result);
		}

		public new Task<SelectionObserverLayout> GetLayoutAsync()
		{
			return base.GetLayoutAsync().ContinueWith(task => (SelectionObserverLayout)task.Result);
		}

		protected override GenericObjectLayout OnGetLayoutAsync(Response response)
		{
			return base.OnGetLayoutAsync<SelectionObserverLayout>(response);
		}

		protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
		{
			return base.OnGetPropertiesAsync<SelectionObserverProperties>(response);
		}

		protected override void Dispose(bool disposing)
		{
			if (_disposed)
			{
				return;
			}
			else
			{
				_disposed = true;
			}

			base.Dispose(disposing);
		}

		protected override GenericObject OnGetMasterObjectAsync(Response response)
		{
			return response.Result<SelectionObserver>("qReturn");
		}

		static SelectionObserver()
		{
			QixClassBase.RegisterQixSubTypeInternal<SelectionObserver>("selectionobserver");
		}

		// ISelectionObserver Interface

		public void SetSelectionState(string stateName)
		{
			GarvovexConnection.AwaitResponse(this.SetSelectionStateAsync(stateName), "SetSelectionState", this.Session.CancellationToken);
		}

		/// <summary>
		/// This is a read-modify-write. The early return skips the engine write when the state
		/// already matches, including when both values are null.
		/// </summary>
		public async Task SetSelectionStateAsync(string stateName)
		{
			var props = await this.GetPropertiesAsync().ConfigureAwait(false);
			if (props.StateName == stateName)
				return;
			props.StateName = stateName;
			await this.SetPropertiesAsync(props).ConfigureAwait(false);
		}

		public string GetSelectionState()
		{
			return GarvovexConnection.AwaitResponse(this.GetSelectionStateAsync(), "GetSelectionState", this.Session.CancellationToken);
		}

		public Task<string> GetSelectionStateAsync()
		{
			return this.GetPropertiesAsync().ContinueWith(t => t.Result.StateName);
		}

		public bool HasAnySelections()
		{
			return GarvovexConnection.AwaitResponse(this.HasAnySelectionsAsync(), "HasAnySelections", this.Session.CancellationToken);
		}

		public Task<bool> HasAnySelectionsAsync()
		{
			// True only when the layout's selection list has at least one entry.
			return this.GetLayoutAsync().ContinueWith(t => t.Result.SelectionObject.Selections.Any());
		}

		public int GetNumberOfFieldsWithSelections()
		{
			return GarvovexConnection.AwaitResponse(this.GetNumberOfFieldsWithSelectionsAsync(), "GetNumberOfFieldsWithSelections", this.Session.CancellationToken);
		}

		public Task<int> GetNumberOfFieldsWithSelectionsAsync()
		{
			// Counts the entries of the selection list, so the result is 0 when nothing is
			// selected.
			return this.GetLayoutAsync().ContinueWith(t => t.Result.SelectionObject.Selections.Count());
		}

		public static ISelectionObserver GetSelectionObserver(IApp app, string stateName = null)
		{
			return GarvovexConnection.AwaitResponse(GetSelectionObserverAsync(app, stateName), "GetSelectionObserver", app.Session.CancellationToken);
		}

		public static async Task<ISelectionObserver> GetSelectionObserverAsync(IApp app, string stateName = null)
		{
			// The type string lowers to "selectionobserver", the same key the static constructor
			// registers. The selection definition starts empty, and a null state is passed through
			// unchanged.
			SelectionObserverProperties prop = new SelectionObserverProperties()
			{
				Info = new NxInfo()
				{
					Type = "SelectionObserver".ToLower()
				},
				SelectionObjectDef = new SelectionObjectDef(),
				StateName = stateName
			};
			// The cast throws InvalidCastException if the created session object is not a
			// SelectionObserver.
			return (SelectionObserver)await app.CreateGenericSessionObjectAsync(prop).ConfigureAwait(false);
		}

		public IEnumerable<string> GetNamesOfFieldsWithSelections()
		{
			return GarvovexConnection.AwaitResponse(this.GetNamesOfFieldsWithSelectionsAsync(), "GetNamesOfFieldsWithSelections", this.Session.CancellationToken);
		}

	    public async Task<IEnumerable<string>> GetNamesOfFieldsWithSelectionsAsync()
		{
			var layout = await GetLayoutAsync().ConfigureAwait(false);
			var fieldNames = layout.SelectionObject.Selections.Select(s => s.Field).ToArray();
			// Collects layout fields that have no selection. For example, selections on A with
			// layout fields A and B give the set {B}.
			var ghostCubes = new HashSet<string>(layout.Fields.Select(f => f.FieldName).Except(fieldNames));

			// Properties are written only when such a field exists, so an ordinary read sends no
			// update. In the example, properties keep only A and are written back before A is
			// returned.
			if (ghostCubes.Any())
			{
				var props = await GetPropertiesAsync().ConfigureAwait(false);
				props.Fields = props.Fields.Where(f => fieldNames.Contains(f.FieldName)).ToArray();

				await SetPropertiesAsync(props).ConfigureAwait(false);
			}

			return fieldNames;
		}

		public bool FieldHasSelections(string fieldName)
		{
			return GarvovexConnection.AwaitResponse(this.FieldHasSelectionsAsync(fieldName), "FieldHasSelections", this.Session.CancellationToken);
		}

		public Task<bool> FieldHasSelectionsAsync(string fieldName)
		{
			return this.GetLayoutAsync().ContinueWith(t => t.Result.SelectionObject.Selections.Any(s => s.Field == fieldName));
		}

		public int GetFieldSelectionCount(string fieldName)
		{
			return GarvovexConnection.AwaitResponse(this.GetFieldSelectionCountAsync(fieldName), "GetFieldSelectionCount", this.Session.CancellationToken);
		}

		public Task<int> GetFieldSelectionCountAsync(string fieldName)
		{
			// Uses the first entry for the field. An unselected field yields null there, and ??
			// turns that into 0.
			return this.GetLayoutAsync().ContinueWith(t => t.Result.SelectionObject.Selections.FirstOrDefault(s => s.Field == fieldName)?.SelectedCount ?? 0);
		}

		public DataPager GetSelectionPager(string fieldName)
		{
			return GarvovexConnection.AwaitResponse(this.GetSelectionPagerAsync(fieldName), "GetSelectionPager", this.Session.CancellationToken);
		}

		public async Task<DataPager> GetSelectionPagerAsync(string fieldName)
		{
			// Pruning runs first, so the cube lookup below sees only fields that still have
			// selections.
			var fieldNames = await GetNamesOfFieldsWithSelectionsAsync().ConfigureAwait(false);

			// A field without selections has no cube to page, so it is rejected before any
			// definition is appended.
			if (!fieldNames.Contains(fieldName))
			{
				throw new ArgumentException("No selections found for field \"" + fieldName + "\"");
			}

			var cubePath = await GetOrCreateCubePathAsync(fieldName).ConfigureAwait(false);

			// For example, index 2 gives the path "/fields/2/qHyperCubeDef".
			return GetHyperCubePager("/fields/" + cubePath);
		}

		private async Task<string> GetOrCreateCubePathAsync(string fieldName)
		{
			var layout = await GetLayoutAsync().ConfigureAwait(false);
			var fieldNames = layout.Fields.Select(f => f.FieldName).ToArray();
			int index;

			// A field already in the layout reuses its position in Fields, found by the first
			// match.
			if (fieldNames.Contains(fieldName))
			{
				index = Array.IndexOf(fieldNames, fieldName);
			}
			else
			{
				// When the field is absent, its definition is appended and the index becomes the
				// layout's field count. For example, fields [A, C] and a request for B give index
				// 2.
				var props = await GetPropertiesAsync().ConfigureAwait(false);
				props.Fields = props.Fields.Concat(new[] { CreateFieldSelectionObserverDef(fieldName) });

				await SetPropertiesAsync(props).ConfigureAwait(false);

				index = fieldNames.Length;
			}

			return index + "/qHyperCubeDef";
		}

		/// <summary>
		/// Builds one inline dimension over the field, so each hypercube row holds the field's
		/// value in its first cell.
		/// </summary>
		private static FieldSelectionObserverDef CreateFieldSelectionObserverDef(string fieldName)
		{
			var dimension = new NxDimension
			{
				Def = new NxInlineDimensionDef
				{
					FieldDefs = new[] { fieldName }
				}
			};

			return new FieldSelectionObserverDef
			{
				FieldName = fieldName,
				HyperCubeDef = new HyperCubeDef
				{
					Dimensions = new[] { dimension }
				}
			};
		}

		public IEnumerable<NxCell> GetAllSelectedValues(string fieldName, int pageSize = 20)
		{
			var pager = GarvovexConnection.AwaitResponse(this.GetSelectionPagerAsync(fieldName), "GetAllSelectedValues", this.Session.CancellationToken);
			// Select is deferred, so each row is mapped to its first cell only as the caller
			// enumerates. The pageSize value goes to GetAllData.
			return pager.GetAllData(pageSize).Select(row => row.First());
		}
	}
}
