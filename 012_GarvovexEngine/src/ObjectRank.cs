using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// ObjectRank returns the ID and the RANK of the objects that match the search criteria.
	/// </summary>
    [ValueClass]
	public class ObjectRank : IObjectRank
    {
		/// <summary>
		/// String that identifies the object.
		/// </summary>
        private string _id;

		/// <summary>
		/// Default ranking of the object. From this value the App.Object.RunSearchObjects method computes the resulting rank of the
		/// object, resulting in less disturbances in the order of ranks if revisions change.
		/// </summary>
		private double _rank;

		/// <summary>
		/// Garvovex ID of the object.
		/// </summary>
        [JsonProperty("qId")]
        public string Id
		{
            // The value is only read and written as given, with no trimming or check on empty
            // strings, so matching on it is exact.
            get { return _id; }
            set { _id = value; }
		}

		/// <summary>
		/// Default ranking of the object. From this value the App.Object.RunSearchObjects method computes the resulting rank of the
		/// object, resulting in less disturbances in the order of ranks if revisions change.
		/// </summary>
        [JsonProperty("qRank")]
        public double Rank
		{
            // A missing "qRank" deserializes as 0.0, so an unranked object reads the same as one
            // ranked zero.
            get { return _rank; }
            set { _rank = value; }
        }
	}
}
