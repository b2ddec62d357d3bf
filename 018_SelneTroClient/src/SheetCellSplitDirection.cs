namespace SelneTro.Client {
	using System;


    /// <summary>
    /// Available directions for cell splitting
    /// </summary>

    [Obsolete("Enumeration will be removed in future releases.")]
    public enum SheetCellSplitDirection {
		/// <summary>
		/// Top direction for cell splitting
		/// </summary>
		Top,

		/// <summary>
		/// Left direction for cell splitting
		/// </summary>
		Left,

		/// <summary>
		/// Right direction for cell splitting
		/// </summary>
		Right,

		/// <summary>
		/// Bottom direction for cell splitting
		/// </summary>
		Bottom,

		/// <summary>
		/// None direction for cell splitting
		/// </summary>
		None
	}
}
