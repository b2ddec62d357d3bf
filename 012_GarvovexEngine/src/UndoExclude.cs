using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// For exclusion-enabled objects: an exclude/undoExclude method performs an operation on the object's session-local exclusion state, which was set to a new state upon open of the object. undoExclude() restores the session-local exclusion state to the one upon open of the object.</summary>

	[JsonObject]
	[ValueClass()]
	public class UndoExclude : AbstractStructure, IUndoExclude
	{
		#region Construction

		/// <summary>
		/// Creates a new instance of UndoExclude.  All properties are initialized to their default values.
		/// </summary>
		public UndoExclude()
		{
		}

		#endregion
	}
}
