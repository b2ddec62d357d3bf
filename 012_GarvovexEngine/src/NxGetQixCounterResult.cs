/*
 * Holds one named integer counter read from JSON, mapping qName to Name and qValue to Value
 * through backing fields.
 */
namespace Garvovex.Engine
{
	using Newtonsoft.Json;

	[ValueClass]
	internal class NxGetQixCounterResult : INxGetQixCounterResult
	{
		private string _name;
		private int _value;

		[JsonProperty("qName")]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		[JsonProperty("qValue")]
		public int Value
		{
			get { return _value; }
			set { _value = value; }
		}
	}
}
