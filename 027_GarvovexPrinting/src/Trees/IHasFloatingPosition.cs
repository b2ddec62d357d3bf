namespace Garvovex.Printing.Trees
{
	/// <summary>
	/// Node has a floating position, e.g. used for tables and images.
	/// </summary>
	public interface IHasFloatingPosition
	{
		/// <summary>
		/// Left position in PDF units.
		/// </summary>
		float Left { get; set; }

		/// <summary>
		/// Top position in PDF units.
		/// </summary>
		float Top { get; set; }

		/// <summary>
		/// Width in PDF units.
		/// </summary>
		float Width { get; set; }

		/// <summary>
		/// Height in PDF units.
		/// </summary>
		float Height { get; set; }
	}
}
