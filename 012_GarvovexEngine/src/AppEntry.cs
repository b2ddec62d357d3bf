/*
 * Holds one app's listing data as a plain value object that Newtonsoft.Json reads and writes under
 * the q-prefixed names in the JsonProperty attributes, such as qTitle or qFileSize. Each property
 * passes straight through to its own backing field, with no validation or conversion.
 */
using Garvovex.Engine;
using Newtonsoft.Json;
namespace Garvovex.Engine
{
	[ValueClass]
	public class AppEntry: IAppEntry
	{
		#region Properties
		/// <summary>
		/// Reference-typed fields start as null and stay null when the JSON lacks the matching key,
		/// so check ID, Title, Path, Meta and Thumbnail before use.
		/// </summary>
		private string _iD = null;
		[JsonProperty("qID")]
		public string ID
		{
			get { return _iD; }
			set { _iD = value; }
		}
		private string _title = null;
		[JsonProperty("qTitle")]
		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}
		private string _path = null;
		[JsonProperty("qPath")]
		public string Path
		{
			get { return _path; }
			set { _path = value; }
		}
		private string _lastReloadTime = null;
		[JsonProperty("qLastReloadTime")]
		public string LastReloadTime
		{
			get { return _lastReloadTime; }
			set { _lastReloadTime = value; }
		}
		private bool _readOnly = false;
		[JsonProperty("qReadOnly")]
		public bool ReadOnly
		{
			get { return _readOnly; }
			set { _readOnly = value; }
		}
		private NxMeta _meta = null;
		[JsonProperty("qMeta")]
		public NxMeta Meta
		{
			get { return _meta; }
			set { _meta = value; }
		}
		private StaticContentUrl _thumbnail = null;
		[JsonProperty("qThumbnail")]
		public StaticContentUrl Thumbnail
		{
			get { return _thumbnail; }
			set { _thumbnail = value; }
		}
		/// <summary>
		/// A long, so sizes past the int range still fit; an absent qFileSize leaves it at zero.
		/// </summary>
		private long _fileSize = 0;
		[JsonProperty("qFileSize")]
		public long FileSize
		{
			get { return _fileSize; }
			set { _fileSize = value; }
		}
		private bool _hasSectionAccess = false;
		[JsonProperty("qHasSectionAccess")]
		public bool HasSectionAccess
		{
			get { return _hasSectionAccess; }
			set { _hasSectionAccess = value; }
		}
		#endregion
	}
}
