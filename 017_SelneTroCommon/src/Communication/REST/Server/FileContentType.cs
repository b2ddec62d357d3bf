/*
 * Kinds of file content; Unknown and FormPart are aliases equal to Undefined and
 * MultipartFormData.
 */
namespace SelneTro.Common.Communication.REST.Server
{
	public enum FileContentType
	{
		Undefined = 0,
		SelneTroApp = 1,
		MultipartFormData = 2,
		Any = 3,
		Unknown = Undefined,
		FormPart = MultipartFormData,
	}
}
