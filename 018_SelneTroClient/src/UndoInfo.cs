using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client
{
	/// <summary>
	/// Typed wrapper over an undo info object handle. Hiding members cast the base object's
	/// properties and layout to the undo info types, and the overrides pass those types to the base
	/// for parsing responses. The static constructor registers the class before first use.
	/// </summary>
	public class UndoInfo : GenericObject, IUndoInfo
	{
		private bool _disposed;

		public UndoInfo(int handle)
			: base(handle)
		{
		}

		public new UndoInfoProperties Properties
		{
			get
			{
				return (UndoInfoProperties)base.Properties;
			}
			set
			{
				base.Properties = value;
			}
		}

		public new UndoInfoLayout Layout
		{
			get
			{
				return (UndoInfoLayout)base.Layout;
			}
		}

		public new Task<UndoInfoProperties> GetPropertiesAsync()
		{
			return base.GetPropertiesAsync().ContinueWith(task => (UndoInfoProperties)task.Result);
		}

		public new Task<UndoInfoLayout> GetLayoutAsync()
		{
			// If the base task faults, Result throws inside the continuation, so the caller sees a
			// faulted task.
			return base.GetLayoutAsync().ContinueWith(task => (UndoInfoLayout)task.Result);
		}

		protected override GenericObjectLayout OnGetLayoutAsync(Response response)
		{
			return base.OnGetLayoutAsync<UndoInfoLayout>(response);
		}

		protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
		{
			return base.OnGetPropertiesAsync<UndoInfoProperties>(response);
		}

		/// <summary>
		/// Setting the flag before calling the base makes every later call a no-op.
		/// </summary>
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
			// The master object comes back wrapped as UndoInfo, read from the response's qReturn
			// member.
			return response.Result<UndoInfo>("qReturn");
		}

		static UndoInfo()
		{
			QixClassBase.RegisterQixSubTypeInternal<UndoInfo>("undoinfo");
		}
	}
}
