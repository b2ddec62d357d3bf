using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// ObjectOwnerChangeError is the error struct describing a failed update of an invalid object owner.
	/// </summary>
    [ValueClass]
	public class ObjectOwnerChangeError : IObjectOwnerChangeError
    {
		/// <summary>
		/// A string that identifies the object for which an invalid owner was identified.
		/// </summary>
        private string _objectId;

		/// <summary>
		/// An error code that identifies an error that occurred when updating the invalid object owner.
		/// </summary>
        private NxLocalizedErrorCode _errorCode;

		/// <summary>
		/// ObjectId identifies the object for which an invalid owner was identified.
		/// </summary>
        [JsonProperty("qObjectId")]
        public string ObjectId
		{
            // Stays null when the engine omits "qObjectId"; callers pairing errors with objects
            // must allow for that.
            get { return _objectId; }
            set { _objectId = value; }
		}

		/// <summary>
		/// ErrorCode identifies an error that occurred when updating the invalid object owner.
		/// </summary>
        [JsonProperty("qErrorCode")]
        public NxLocalizedErrorCode ErrorCode
		{
            // A missing "qErrorCode" leaves the enum at its default value, so a default code
            // cannot be told apart from an absent one here.
            get { return _errorCode; }
            set { _errorCode = value; }
        }
	}
}
