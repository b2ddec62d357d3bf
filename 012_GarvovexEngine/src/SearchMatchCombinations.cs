using Garvovex.Engine;

namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine structure; its members are read and written by their engine names.
	/// </summary>
	[ValueClass]
	public class SearchMatchCombinations : AbstractStructure
	{
	}
}
