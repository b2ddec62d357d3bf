using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// ObjectOwnerChange is the struct returned by <see cref="Doc.GetObjectOwners()"/>
	/// </summary>
	[ValueClass]
	public class ObjectOwnerChange : IObjectOwnerChange
	{
		/// <summary>
		/// A string that identifies the object for which an invalid owner was identified
		/// </summary>
		private string _objectId;

		/// <summary>
		/// A string that identifies the invalid object owner that was updated by <see cref="Doc.GetObjectOwners()"/>
		/// </summary>
		private string _ownerId;

		/// <summary>
		/// ObjectId identifies the object for which an invalid owner was identified.
		/// </summary>
		[JsonProperty("qObjectId")]
		public string ObjectId
		{
			// Plain pass-through with no validation, so a missing or null "qObjectId" in the JSON
			// leaves this null rather than failing deserialization.
			get {return _objectId;}
			set {_objectId = value;}
		}

		/// <summary>
		/// OwnerId identifies the invalid object owner that was updated by <see cref="Doc.GetObjectOwners()"/>.
		/// </summary>
		[JsonProperty("qOwnerId")]
		public string OwnerId
		{
			// The JSON name "qOwnerId" is fixed by the engine, so renaming the property is safe
			// but changing the attribute string breaks the mapping.
			get {return _ownerId;}
			set {_ownerId = value;}
		}
	}
}
