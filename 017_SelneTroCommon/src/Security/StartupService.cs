namespace SelneTro.Common.Security
{
	/// <summary>
	/// Three startup service kinds; OtherService is zero and so the default.
	/// </summary>
	public enum StartupService
	{
		OtherService,
		CentralQrs,
		RimQrs
	}
}
