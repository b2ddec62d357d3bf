/*
 * Wraps a generic object handle as a snapshot list, registered under "snapshotlist", and narrows
 * the inherited properties and layout to SnapshotListProperties and SnapshotListLayout. The
 * protected overrides make the base parse responses into those types, which the public casts
 * depend on. They also make master-object lookups return a SnapshotList read from the response's
 * "qReturn" field. The shortcut getters read the held Layout only while LayoutMode is true and
 * throw SuspendedLayoutException otherwise.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication;

namespace SelneTro.Client.Snapshot
{
	[Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
	public class SnapshotList : GenericObject, ISnapshotList
	{
		#region Constructors

		/// <summary>
		/// Registration happens the first time the class is touched, before any instance exists.
		/// </summary>
		static SnapshotList()
		{
			QixClassBase.RegisterQixSubTypeInternal<SnapshotList>("snapshotlist");
		}

		public SnapshotList(int handle)
			: base(handle)
		{
		}

		#endregion

		#region Properties

		public new SnapshotListProperties Properties
		{
			get { return (SnapshotListProperties)base.Properties; }
			set { base.Properties = value; }
		}

		public new SnapshotListLayout Layout
		{
			get { return (SnapshotListLayout)base.Layout; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// If the base fetch faults or is cancelled, task.Result throws inside the continuation, so
		/// the returned task faults with an AggregateException.
		/// </summary>
		public new Task<SnapshotListProperties> GetPropertiesAsync()
		{
			return base.GetPropertiesAsync().ContinueWith(task => (SnapshotListProperties)task.Result);
		}

		public new Task<SnapshotListLayout> GetLayoutAsync()
		{
			return base.GetLayoutAsync().ContinueWith(task => (SnapshotListLayout)task.Result);
		}

		#endregion

		#region Obsolete properties

		[Obsolete("Use layout reference: Layout.Info")]
		public NxInfo NxInfo
		{
			get
			{
				if (LayoutMode)
					return Layout.Info;
				throw new SuspendedLayoutException();
			}
		}

		[Obsolete("Use layout reference: Layout.Meta")]
		public NxMeta NxMeta
		{
			get
			{
				if (LayoutMode)
					return Layout.Meta;
				throw new SuspendedLayoutException();
			}
		}

		[Obsolete("Use layout reference: Layout.Error")]
		public NxLayoutErrors NxLayoutErrors
		{
			get
			{
				if (LayoutMode)
					return Layout.Error;
				throw new SuspendedLayoutException();
			}
		}

		[Obsolete("Use layout reference: Layout.SelectionInfo")]
		public NxSelectionInfo NxSelectionInfo
		{
			get
			{
				if (LayoutMode)
					return Layout.SelectionInfo;
				throw new SuspendedLayoutException();
			}
		}

		[Obsolete("Use layout reference: Layout.Session")]
		public GarvovexConnection GarvovexConnection
		{
			get
			{
				if (LayoutMode)
					return ((AbstractStructure)Layout).Session;
				throw new SuspendedLayoutException();
			}
		}

		/// <summary>
		/// Items come from the layout's BookmarkList member, so the element type is whatever that
		/// list declares.
		/// </summary>
		[Obsolete("Use layout reference: Layout.BookmarkList.Items")]
		public IEnumerable<SnapshotObjectViewListContainer> Items
		{
			get
			{
				if (LayoutMode)
					return Layout.BookmarkList.Items;
				throw new SuspendedLayoutException();
			}
		}

		#endregion

		#region Protected virtual functions

		protected override GenericObjectLayout OnGetLayoutAsync(Garvovex.Engine.Communication.IO.Response response)
		{
			return OnGetLayoutAsync<SnapshotListLayout>(response);
		}

		protected override GenericObjectProperties OnGetPropertiesAsync(Garvovex.Engine.Communication.IO.Response response)
		{
			return OnGetPropertiesAsync<SnapshotListProperties>(response);
		}

		private bool _disposed;

		protected override void Dispose(bool disposing)
		{
			// Set before calling the base, so repeated Dispose calls reach base.Dispose at most
			// once.
			if (_disposed)
				return;

			_disposed = true;

			base.Dispose(disposing);
		}

		/// <summary>
		/// The base master-object lookup uses this. The result is read from the "qReturn" field and
		/// typed as SnapshotList, so callers get the list type instead of a plain GenericObject.
		/// </summary>
		protected override GenericObject OnGetMasterObjectAsync(Garvovex.Engine.Communication.IO.Response response)
		{
			return response.Result<SnapshotList>("qReturn");
		}

		#endregion
	}
}
