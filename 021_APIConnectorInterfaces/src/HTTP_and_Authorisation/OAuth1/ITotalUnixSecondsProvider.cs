/*
 * Exposes a Unix time value in whole seconds as an int.
 */
namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1
{
	public interface ITotalUnixSecondsProvider
	{
		int TotalUnixSeconds { get; }
	}
}
