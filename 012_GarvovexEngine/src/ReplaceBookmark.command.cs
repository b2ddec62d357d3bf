using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>Result returned from <see cref="Doc.ReplaceBookmark(string,Garvovex.Engine.GenericBookmarkProperties)"/>.</summary>
	[ValueClass]
	public class ReplaceBookmarkResult : IReplaceBookmarkResult
	{
		/// <summary>
		/// Only the JSON attribute names map fields, so renaming properties leaves deserialization
		/// unchanged.
		/// </summary>
		private NxInfo _info;

		/// <summary>Information about the object.</summary>
		[JsonProperty("qInfo")]
		public NxInfo Info
		{
			get
			{
				return _info;
			}

			set
			{
				_info = value;
			}
		}

		/// <summary>
		/// Null when qReturn is missing from the reply.
		/// </summary>
		private GenericBookmark _return;

		/// <summary>Result of the object replaced.</summary>
		[JsonProperty("qReturn")]
		public GenericBookmark Return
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
