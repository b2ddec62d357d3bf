using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Parameters used to determine actions performed when transforming and saving an app.
	/// </summary>
	[JsonObject]
	[ValueClass()]
	public class TransformAppParameters : AbstractStructure, ITransformAppParameters
	{
		#region Properties

		/// <summary>
		/// Name of the new app.
		/// </summary>
		[JsonProperty("qName")]
		public string Name { get { return Get<string>("qName"); } set { Set("qName", value); } }

		/// <summary>
		/// The identifier of the space that the application will be saved to.
		/// </summary>
		[JsonProperty("qSpaceId")]
		public string SpaceId { get { return Get<string>("qSpaceId"); } set { Set("qSpaceId", value); } }

		/// <summary>
		/// The prefix to the script parameters to know if a script parameter should be converted to a private data binding.
		/// </summary>
		[JsonProperty("qScriptParameterPrefix")]
		public string ScriptParameterPrefix { get { return Get<string>("qScriptParameterPrefix"); } set { Set("qScriptParameterPrefix", value); } }

		#endregion
	}

	/// <summary>
	/// Data structure containing information relating the the TransformAppAndSave method.
	/// </summary>
	[JsonObject()]
	[ValueClass()]
	public class TransformAppResult : AbstractStructure, ITransformAppResult
	{
		#region Properties

		/// <summary>
		/// The identifier of the new app.
		/// </summary>
		[JsonProperty("qAppId")]
		public string AppId { get { return Get<string>("qAppId"); } set { Set("qAppId", value); } }

		#endregion
	}
}
