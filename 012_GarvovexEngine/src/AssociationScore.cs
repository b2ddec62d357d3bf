/*
 * Pairs a field-pair name and an integer summary score with one FieldScores object for each field
 * of the pair, each a plain pass-through property serialized under its q-prefixed JSON name.
 */
using Garvovex.Engine;
using Newtonsoft.Json;
namespace Garvovex.Engine
{
	[ValueClass]
	public class AssociationScore: IAssociationScore
	{
		#region Properties
		private string _fieldPairName = null;
		[JsonProperty("qFieldPairName")]
		public string FieldPairName
		{
			get { return _fieldPairName; }
			set { _fieldPairName = value; }
		}
		private int _scoreSummary = 0;
		[JsonProperty("qScoreSummary")]
		public int ScoreSummary
		{
			get { return _scoreSummary; }
			set { _scoreSummary = value; }
		}
		/// <summary>
		/// Field1Scores and Field2Scores start as null and remain null if the JSON lacks them.
		/// </summary>
		private FieldScores _field1Scores = null;
		[JsonProperty("qField1Scores")]
		public FieldScores Field1Scores
		{
			get { return _field1Scores; }
			set { _field1Scores = value; }
		}
		private FieldScores _field2Scores = null;
		[JsonProperty("qField2Scores")]
		public FieldScores Field2Scores
		{
			get { return _field2Scores; }
			set { _field2Scores = value; }
		}
		#endregion
	}
}
