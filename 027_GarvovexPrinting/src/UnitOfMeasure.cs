namespace Garvovex.Printing
{
	/// <summary>
	/// Unit of measure used for sizes.
	/// </summary>
	public enum UnitOfMeasure
	{
		/// <summary>
		/// Units for sizes; the conversion between them is not defined here.
		/// </summary>
		Inch,
		Millimeter,
		Pixel
	}
}
