using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="AssociationScore"/>.
	/// </summary>
	[ValueClass]
	public interface IAssociationScore
	{
		[JsonProperty("qFieldPairName")]
		string FieldPairName { get; set; }

		/// <summary>
		/// ScoreSummary is one integer for the pair; the per-field detail sits in the two field
		/// score objects.
		/// </summary>
		[JsonProperty("qScoreSummary")]
		int ScoreSummary { get; set; }

		[JsonProperty("qField1Scores")]
		FieldScores Field1Scores { get; set; }

		[JsonProperty("qField2Scores")]
		FieldScores Field2Scores { get; set; }
	}
}
