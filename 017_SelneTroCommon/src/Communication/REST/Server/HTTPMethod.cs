/*
 * HTTP verbs on the server side, with Undefined first so the default value means no verb.
 */
namespace SelneTro.Common.Communication.REST.Server
{
	public enum HTTPMethod
	{
		Undefined,
		Post,
		Get,
		Put,
		Delete,
		Head
	}
}
