/*
 * Enumerates named proxy subpaths; Unknown is the first member, so it is the value of any
 * default-initialized ProxySubpath.
 */
namespace SelneTro.Common.Communication.Proxy
{
	public enum ProxySubpath
	{
		Unknown,
		App,
		Content,
		CustomData,
		DataLoadEditor,
		DataModelViewer,
		DataPrepService,
		Extensions,
		Hub,
		Printing,
		Qmc,
		Qps,
		Qrs,
		Resources,
		Root,
		SamlAuthentication,
		Sense,
		Single,
		TempContent,
		Workbench,
		WidgetEditor,
		Share
	}
}
