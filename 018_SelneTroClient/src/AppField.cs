/*
 * Wraps a field object handle and answers per-state paging and size queries through a companion
 * session object whose list is sorted by selection state ascending. The companion is created
 * lazily once, under a lock, and destroyed when this object raises Disposing. PageableAreaAsync
 * reads current state counts from the companion's layout and walks _stateOrder to find the row
 * range a state occupies. GetStates and GetStatesAsync clip each caller page into that range with
 * TransformIntoSubPage and fetch the rows from the companion. The synchronous variants block on
 * the async path, bounded by the connection timeout and the session cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;
using Garvovex.Engine.Extensions;
using SelneTro.JsonRpc;
using Response = Garvovex.Engine.Communication.IO.Response;

namespace SelneTro.Client
{
	public class AppField : GenericObject, IAppField
	{
		public AppField(int handle) : base(handle)
		{
		}

		/// <summary>
		/// Holds the creation task for the companion object; it stays null until
		/// OrderedStateObjectTask is first read, and all state queries share it so only one
		/// companion is requested.
		/// </summary>
		private Task<IAppField> _orderedStateObjectTask;
		private bool _disposed;
		
		private Task<IAppField> OrderedStateObjectTask
		{
			get
			{
				// Double-checked locking: the outer check skips the lock once the task exists, and
				// the inner check stops two racing threads from each creating a companion.
				// OnClosed is subscribed in the same block, so it is attached once.
				if (_orderedStateObjectTask is null)
				{
					lock (this)
					{
						if (_orderedStateObjectTask is null)
						{
							_orderedStateObjectTask = GetOrderedStateObjectTask();
							Disposing += OnClosed;
						}
					}
				}
				return _orderedStateObjectTask;
			}
		}

		/// <summary>
		/// Copies this field's list-object definition and type into new properties. It then forces
		/// ReverseSort off, turns alternatives on and sets a single ascending sort by state, so
		/// rows come back grouped by state for PageableAreaAsync to slice.
		/// </summary>
		private async Task<IAppField> GetOrderedStateObjectTask()
		{
			var fieldProperties = await GetPropertiesAsync().ConfigureAwait(false);

			var properties = new AppFieldProperties()
			{
				ListObjectDef = fieldProperties.As<AppFieldProperties>().ListObjectDef,
				Info = new NxInfo()
				{
					Type = fieldProperties.Info.Type
				}
			};

			var def = properties.ListObjectDef;
			def.Def.ReverseSort = false;
			def.ShowAlternatives = true;
			def.Def.SortCriterias = new[] { new SortCriteria() { SortByState = SortDirection.Ascending } };

			//create the new object
			return (IAppField) await Session.App.CreateGenericSessionObjectAsync(properties).ConfigureAwait(false);
		}
		
		/// <summary>
		/// Handler for Disposing: it waits for the creation task and asks the app to destroy the
		/// companion by id. Failures, including a faulted creation task, are logged, because
		/// exceptions thrown from an async void handler cannot be caught by the code that raised
		/// the event.
		/// </summary>
		private async void OnClosed(object sender, EventArgs e)
		{
			if (_orderedStateObjectTask is null)
				return;

			try
			{
				var orderedStateObject = await _orderedStateObjectTask.ConfigureAwait(false);
				Session?.App?.DestroyGenericSessionObjectAsync(orderedStateObject.Id);
			}
			catch (Exception ex)
			{
				Session?.Log(nameof(AppField), $"Exception caught during {nameof(AppField)}.{nameof(OnClosed)}: {ex}");
			}
		}

		public new AppFieldProperties Properties { get => (AppFieldProperties)base.Properties; set => base.Properties = value; }

		public new AppFieldLayout Layout => (AppFieldLayout)base.Layout;

	    public new Task<AppFieldProperties> GetPropertiesAsync()
		{
			// The continuation casts the base result, so a fault in the base task surfaces when
			// task.Result is read inside it.
			return base.GetPropertiesAsync().ContinueWith(task => (AppFieldProperties) task.Result);
		}

		public new Task<AppFieldLayout> GetLayoutAsync()
		{
			return base.GetLayoutAsync().ContinueWith(task => (AppFieldLayout) task.Result);
		}

		/// <summary>
		/// Lazily built pager over this field's own list definition, not the companion's; it is
		/// used only by the state-free GetAllFieldValues.
		/// </summary>
		public ListObjectPager ListObjectPager => _listObjectPager ?? (_listObjectPager = GetListObjectPager("/qListObjectDef"));

		/// <summary>
		/// Row order assumed for states in the state-sorted companion list. PageableAreaAsync sums
		/// the counts of earlier entries to find a state's first row, so reordering this array
		/// shifts every computed area.
		/// </summary>
		private readonly StateEnumType[] _stateOrder =
		{
			StateEnumType.Locked,
			StateEnumType.Selected,
			StateEnumType.Option,
			StateEnumType.Deselected,
			StateEnumType.Alternative,
			StateEnumType.SelectedExcluded,
			StateEnumType.Excluded,
			StateEnumType.ExcludedLocked
		};

		/// <summary>
		/// Maps each state to its count in NxStateCounts; ExcludedLocked reads LockedExcluded.
		/// Every state in _stateOrder needs a key here, or the indexer throws KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<StateEnumType, Func<NxStateCounts, int>> _stateSize =
			new Dictionary<StateEnumType, Func<NxStateCounts, int>>
			{
				{StateEnumType.Locked, c => c.Locked},
				{StateEnumType.Selected, c => c.Selected},
				{StateEnumType.Option, c => c.Option},
				{StateEnumType.Deselected, c => c.Deselected},
				{StateEnumType.Alternative, c => c.Alternative},
				{StateEnumType.Excluded, c => c.Excluded},
				{StateEnumType.SelectedExcluded, c => c.SelectedExcluded},
				{StateEnumType.ExcludedLocked, c => c.LockedExcluded}
			};
		private ListObjectPager _listObjectPager;

		#region getPages
		public IEnumerable<NxDataPage> GetLocked(IEnumerable<NxPage> pages)
		{
			return GetStates(StateEnumType.Locked, pages);
		}

		public IEnumerable<NxDataPage> GetSelected(IEnumerable<NxPage> pages)
		{
			return GetStates(StateEnumType.Selected, pages);
		}

		public IEnumerable<NxCell> GetAllFieldValues(int pageSize = 20)
		{
			return ListObjectPager.GetAllCells(pageSize);
		}

		/// <summary>
		/// Example: if Selected covers Top=3, Height=5, this pages the companion from row 3 in
		/// blocks of 20, takes 5 rows and returns the first cell of each. It blocks on the
		/// companion creation task.
		/// </summary>
		public IEnumerable<NxCell> GetAllFieldValues(StateEnumType state, int pageSize = 20)
		{
			var currentArea = PageableArea(state);
			var pageable = new NxPage
			{
				Height = pageSize,
				Top = currentArea.Top,
				Left = 0,
				Width = 1,
			};

			return OrderedStateObjectTask.Result.ListObjectPager.GetAllData(pageable).Take(currentArea.Height).Select(d => d.First());
		}

		public IEnumerable<NxDataPage> GetOptional(IEnumerable<NxPage> pages)
		{
			return GetStates(StateEnumType.Option, pages);
		}

		public IEnumerable<NxDataPage> GetDeselected(IEnumerable<NxPage> pages)
		{
			return GetStates(StateEnumType.Deselected, pages);
		}

		public IEnumerable<NxDataPage> GetAlternative(IEnumerable<NxPage> pages)
		{
			return GetStates(StateEnumType.Alternative, pages);
		}

		public IEnumerable<NxDataPage> GetExcluded(IEnumerable<NxPage> pages)
		{
			return GetStates(StateEnumType.Excluded, pages);
		}

		public IEnumerable<NxDataPage> GetExcludedSelected(IEnumerable<NxPage> pages)
		{
			return GetStates(StateEnumType.SelectedExcluded, pages);
		}

		public IEnumerable<NxDataPage> GetExcludedLocked(IEnumerable<NxPage> pages)
		{
			return GetStates(StateEnumType.ExcludedLocked, pages);
		}

		public Task<IEnumerable<NxDataPage>> GetLockedAsync(IEnumerable<NxPage> pages)
		{
			return GetStatesAsync(StateEnumType.Locked, pages);
		}

		public Task<IEnumerable<NxDataPage>> GetSelectedAsync(IEnumerable<NxPage> pages)
		{
			return GetStatesAsync(StateEnumType.Selected, pages);
		}

		public Task<IEnumerable<NxDataPage>> GetOptionalAsync(IEnumerable<NxPage> pages)
		{
			return GetStatesAsync(StateEnumType.Option, pages);
		}

		public Task<IEnumerable<NxDataPage>> GetDeselectedAsync(IEnumerable<NxPage> pages)
		{
			return GetStatesAsync(StateEnumType.Deselected, pages);
		}

		public Task<IEnumerable<NxDataPage>> GetAlternativeAsync(IEnumerable<NxPage> pages)
		{
			return GetStatesAsync(StateEnumType.Alternative, pages);
		}

		public Task<IEnumerable<NxDataPage>> GetExcludedAsync(IEnumerable<NxPage> pages)
		{
			return GetStatesAsync(StateEnumType.Excluded, pages);
		}

		public Task<IEnumerable<NxDataPage>> GetExcludedSelectedAsync(IEnumerable<NxPage> pages)
		{
			return GetStatesAsync(StateEnumType.SelectedExcluded, pages);
		}

		public Task<IEnumerable<NxDataPage>> GetExcludedLockedAsync(IEnumerable<NxPage> pages)
		{
			return GetStatesAsync(StateEnumType.ExcludedLocked, pages);
		}
		#endregion

		#region getSizes
		public ISize GetLockedSize()
		{
			return PageableArea(StateEnumType.Locked).AsSize();
		}

		public ISize GetSelectedSize()
		{
			return PageableArea(StateEnumType.Selected).AsSize();
		}

		public ISize GetOptionalSize()
		{
			return PageableArea(StateEnumType.Option).AsSize();
		}

		public ISize GetDeselectedSize()
		{
			return PageableArea(StateEnumType.Deselected).AsSize();
		}

		public ISize GetAlternativeSize()
		{
			return PageableArea(StateEnumType.Alternative).AsSize();
		}

		public ISize GetExcludedSize()
		{
			return PageableArea(StateEnumType.Excluded).AsSize();
		}

		public ISize GetExcludedSelectedSize()
		{
			return PageableArea(StateEnumType.SelectedExcluded).AsSize();
		}

		public ISize GetExcludedLockedSize()
		{
			return PageableArea(StateEnumType.ExcludedLocked).AsSize();
		}
		
		public Task<ISize> GetLockedSizeAsync()
		{
			return PageableAreaAsync(StateEnumType.Locked).ContinueWith(task => task.Result.AsSize());
		}

		public Task<ISize> GetSelectedSizeAsync()
		{
			return PageableAreaAsync(StateEnumType.Selected).ContinueWith(task => task.Result.AsSize());
		}

		public Task<ISize> GetOptionalSizeAsync()
		{
			return PageableAreaAsync(StateEnumType.Option).ContinueWith(task => task.Result.AsSize());
		}

		public Task<ISize> GetDeselectedSizeAsync()
		{
			return PageableAreaAsync(StateEnumType.Deselected).ContinueWith(task => task.Result.AsSize());
		}

		public Task<ISize> GetAlternativeSizeAsync()
		{
			return PageableAreaAsync(StateEnumType.Alternative).ContinueWith(task => task.Result.AsSize());
		}

		public Task<ISize> GetExcludedSizeAsync()
		{
			return PageableAreaAsync(StateEnumType.Excluded).ContinueWith(task => task.Result.AsSize());
		}

		public Task<ISize> GetExcludedSelectedSizeAsync()
		{
			return PageableAreaAsync(StateEnumType.SelectedExcluded).ContinueWith(task => task.Result.AsSize());
		}

		public Task<ISize> GetExcludedLockedSizeAsync()
		{
			return PageableAreaAsync(StateEnumType.ExcludedLocked).ContinueWith(task => task.Result.AsSize());
		}
		#endregion
		
		/// <summary>
		/// These members read through Layout and Properties; Name is the object id from
		/// Properties.Info.
		/// </summary>
		public int Cardinal => DimensionInfo.Cardinal;
		public IEnumerable<string> Tags => DimensionInfo.Tags;
		public NxDimensionInfo DimensionInfo => Layout.ListObject.DimensionInfo;
		public string Name => Properties.Info.Id;

		/// <summary>
		/// The area is computed first, and the caller's pages are then clipped to it lazily inside
		/// Select. The call blocks until the companion exists.
		/// </summary>
		private IEnumerable<NxDataPage> GetStates(StateEnumType state, IEnumerable<NxPage> pages)
		{
			var pageableArea = PageableArea(state);
			return OrderedStateObjectTask.Result.GetListObjectData("/qListObjectDef",
				pages.Select(page => TransformIntoSubPage(pageableArea, page)));
		}

		private async Task<IEnumerable<NxDataPage>> GetStatesAsync(StateEnumType state, IEnumerable<NxPage> pages)
		{
			var pageableArea = await PageableAreaAsync(state).ConfigureAwait(false);
			var orderedStateObject = await OrderedStateObjectTask.ConfigureAwait(false);
			// ToArray fixes the clipped pages before the request, so the caller's sequence is
			// enumerated only once.
			var subPages = pages.Select(page => TransformIntoSubPage(pageableArea, page)).ToArray();
			return await orderedStateObject.GetListObjectDataAsync("/qListObjectDef", subPages).ConfigureAwait(false);
		}

		/// <summary>
		/// Waits up to RpcConnection.Timeout; a cancelled token makes Wait throw
		/// OperationCanceledException, which is not caught here. Faults are unwrapped to the first
		/// inner exception of the flattened aggregate. After a timeout, a cancellation requested
		/// meanwhile is raised in place of the TimeoutException.
		/// </summary>
		private NxPage PageableArea(StateEnumType state)
		{
			try
			{
				var getAreaTask = PageableAreaAsync(state);
				if (getAreaTask.Wait(RpcConnection.Timeout, Session.CancellationToken))
				{
					return getAreaTask.Result;
				}
			}
			catch (AggregateException ex)
			{
				throw ex.Flatten().InnerException;
			}

			Session.CancellationToken.ThrowIfCancellationRequested();
			throw new TimeoutException($"Method \"{nameof(PageableArea)}\" timed out");
		}

		/// <summary>
		/// Counts are read from a fresh layout of the companion on every call, so the area follows
		/// the current selections.
		/// </summary>
		private async Task<NxPage> PageableAreaAsync(StateEnumType state)
		{
			var orderedStateObject = await OrderedStateObjectTask.ConfigureAwait(false);
			var stateLayout = await orderedStateObject.GetLayoutAsync().ConfigureAwait(false);
			var stateCount = await stateLayout.ListObject.GetStateCountsAsync().ConfigureAwait(false);

			// Example: with Locked=2, Selected=3 and Option=10, asking for Option adds 2 and then
			// 3 to top, and returns Top=5, Height=10.
			var top = 0;
			// ReSharper disable once PossibleInvalidCastExceptionInForeachLoop
			foreach (StateEnumType listState in _stateOrder)
			{
				var stateSize = _stateSize[listState](stateCount);
				if (listState == state)
				{
					return new NxPage { Top = top, Height = stateSize };
				}
				top += stateSize;
			}

			// A state missing from _stateOrder gets an empty area at row 0.
			return new NxPage() { Top = 0, Height = 0 };
		}

		/// <summary>
		/// Clamps negative request values to 0, then clips the request to the master area's height
		/// and offsets it by the master's Top. Example: master Top=5, Height=10 and request Top=8,
		/// Height=6 give top 8 and height min(10,14)-8=2, so the result is Top=13, Height=2. A
		/// request Top of 15 clips to 10, which gives height 0.
		/// </summary>
		private static NxPage TransformIntoSubPage(INxPage masterPage, INxPage requestedPage)
		{
			var requestedTop = Math.Max(requestedPage.Top, 0);
			var requestedHeight = Math.Max(requestedPage.Height, 0);
			var requestedLeft = Math.Max(requestedPage.Left, 0);
			var requestedWidth = Math.Max(requestedPage.Width, 0);

			var top = Math.Min(masterPage.Height, requestedTop);
			var height = Math.Min(masterPage.Height, requestedHeight + top) - top;
			var masterTop = masterPage.Top + top;

			return new NxPage() { Height = height, Top = masterTop, Left = requestedLeft, Width = requestedWidth };
		}
		
		#region overrides
		/// <summary>
		/// These overrides make base fetches parse responses into the AppField types, so the casts
		/// in Properties, Layout and the Get*Async methods succeed.
		/// </summary>
		protected override GenericObjectLayout OnGetLayoutAsync(Response response)
		{
			return OnGetLayoutAsync<AppFieldLayout>(response);
		}

		protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
		{
			return OnGetPropertiesAsync<AppFieldProperties>(response);
		}

		protected override GenericObject OnGetMasterObjectAsync(Response response)
		{
			return response.Result<AppField>("qReturn");
		}
		#endregion
		
		/// <summary>
		/// Registers AppField under its type key, so base machinery can construct it for objects of
		/// that type.
		/// </summary>
		static AppField()
		{
			//Register the constructor
			QixClassBase.RegisterQixSubTypeInternal<AppField>("appfield");
		}
	}
}
