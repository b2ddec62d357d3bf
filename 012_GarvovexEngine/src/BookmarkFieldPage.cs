/*
 * Holds a start and an end index as plain integer properties serialized as qStartIndex and
 * qEndIndex; both stay zero when absent from the JSON.
 */
using Garvovex.Engine;
using Newtonsoft.Json;
namespace Garvovex.Engine
{
	[ValueClass]
	public class BookmarkFieldPage: IBookmarkFieldPage
	{
		#region Properties
		private int _startIndex = 0;
		[JsonProperty("qStartIndex")]
		public int StartIndex
		{
			get { return _startIndex; }
			set { _startIndex = value; }
		}
		private int _endIndex = 0;
		[JsonProperty("qEndIndex")]
		public int EndIndex
		{
			get { return _endIndex; }
			set { _endIndex = value; }
		}
		#endregion
	}
}
