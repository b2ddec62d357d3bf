/*
 * Carries a group's info and active field definition in plain backing fields, serialized under the
 * qInfo and qActiveFieldDef JSON names.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public class GroupState : IGroupState
	{
		private NxInfo _info;
		private string _activeFieldDef;

		[JsonProperty("qInfo")]
		public NxInfo Info
		{
			get => _info;
			set => _info = value;
		}

		[JsonProperty("qActiveFieldDef")]
		public string ActiveFieldDef
		{
			get => _activeFieldDef;
			set => _activeFieldDef = value;
		}
	}
}
