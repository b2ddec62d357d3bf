namespace Garvovex.Engine
{
	using System.Collections.Generic;
	using Newtonsoft.Json;

	/// <summary>
	/// Counts of apps and calls reported in the engine health check.
	/// </summary>
	[ValueClass]
	public class AppUsage : IAppUsage
	{
		/// <summary>
		/// Lists may be null when the response omits them.
		/// </summary>
		private IEnumerable<string> _active_docs;
		private IEnumerable<string> _loaded_docs;
		/// <summary>
		/// Counts since process launch; values beyond int range would fail to deserialize.
		/// </summary>
		private int _calls;
		private int _selections;

		/// <summary>
		/// List of qUids for the currently active apps
		/// </summary>
		[JsonProperty("qactive_docs")]
		public IEnumerable<string> active_docs
		{
			get { return _active_docs; }
			set { _active_docs = value; }
		}

		/// <summary>
		/// List of qUids for the currently loaded apps
		/// </summary>
		[JsonProperty("qloaded_docs")]
		public IEnumerable<string> loaded_docs
		{
			get { return _loaded_docs; }
			set { _loaded_docs = value; }
		}

		/// <summary>
		/// Total number of (non-selection) calls performed towards the app since the process was launched
		/// </summary>
		[JsonProperty("qcalls")]
		public int calls
		{
			get { return _calls; }
			set { _calls = value; }
		}

		/// <summary>
		/// Total number of selections performed on any app since the process was launched
		/// </summary>
		[JsonProperty("qselections")]
		public int selections
		{
			get { return _selections; }
			set { _selections = value; }
		}
	}
}
