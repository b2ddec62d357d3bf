using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>Result returned when values are set using the <see cref="Doc.GetOrCreateObject(string)"/> method.</summary>
	[ValueClass]
	public class GetOrCreateObjectResult : IGetOrCreateObjectResult
	{
		/// <summary>
		/// Holds false until set, so a result whose JSON omits qNewObject reads as an existing
		/// object.
		/// </summary>
		private bool _newObject;

		/// <summary>If true, a new object has been created.</summary>
		[JsonProperty("qNewObject")]
		public bool NewObject
		{
			get
			{
				return _newObject;
			}

			set
			{
				_newObject = value;
			}
		}

		/// <summary>
		/// Stays null when the JSON has no qReturn field; callers should check before use.
		/// </summary>
		private GenericObject _return;

		/// <summary>Result name.</summary>
		[JsonProperty("qReturn")]
		public GenericObject Return
		{
			get
			{
				return _return;
			}

			set
			{
				_return = value;
			}
		}
	}
}
