using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>Result returned from <see cref="Doc.CreateTemporaryBookmark()"/>.</summary>
	[ValueClass]
	public class CreateTemporaryBookmarkResult : ICreateTemporaryBookmarkResult
	{
		/// <summary>
		/// Null unless the JSON carries qId, so check Return before relying on it.
		/// </summary>
		private string _id;

		/// <summary>Handle of the session created.</summary>
		[JsonProperty("qId")]
		public string Id
		{
			get
			{
				return _id;
			}

			set
			{
				_id = value;
			}
		}

		/// <summary>
		/// Defaults to false, which a missing qReturn field cannot be told apart from.
		/// </summary>
		private bool _return;

		/// <summary>True if successful.</summary>
		[JsonProperty("qReturn")]
		public bool Return
		{
			get
			{
				return _return;
			}

			set
			{
				_return = value;
			}
		}
	}
}
