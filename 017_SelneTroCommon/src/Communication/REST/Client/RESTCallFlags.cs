using System;

namespace SelneTro.Common.Communication.REST.Client
{
	/// <summary>
	/// Flags used to control serialization of a REST call
	/// </summary>
	[Flags]
	public enum RESTCallFlags
	{
		/// <summary>
		/// No special serialization directions
		/// </summary>
		None = 0,
		/// <summary>
		/// Do NOT serialize a call (only used for strings)
		/// </summary>
		DoNotSerialize = 1,
		/// <summary>
		/// Force the use of the default contract resolver
		/// </summary>
		UseDefaultContractResolver = 2,
	}
}
