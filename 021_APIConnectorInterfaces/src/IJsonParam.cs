/*
 * A parameter value that reports its validity and a string form.
 */
namespace APIConnectorInterfaces
{
	public interface IJsonParam
	{
		bool IsValid { get; }
		string ToString();
	}
}
