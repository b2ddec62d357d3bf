namespace Garvovex.Printing
{
	/// <summary>
	/// Determines how content nodes are handled when they are evaluated to empty (unless it has empty strategy override, this is configured on the report or link it belongs to).
	/// </summary>
	public enum ContentNodeEmptyStrategy
	{
		/// <summary>
		/// The content node is replaced with a TextNode with absolute position.
		/// </summary>
		AddStaticContent,

		/// <summary>
		/// No summary text is given for this value; its handling is not shown here.
		/// </summary>
		FetchEmptyContent,

		/// <summary>
		/// Report generation fails.
		/// </summary>
		FailReport
	}
}
