namespace Garvovex.Engine
{
	/// <summary>
	/// Engine enumeration; holds the members this code names.
	/// </summary>
	public enum StateEnumType
	{
		Alternative = 0,
		Deselected,
		Excluded,
		ExcludedLocked,
		Locked,
		Option,
		Selected,
		SelectedExcluded,
	}
}
