namespace Garvovex.Engine
{
	using System;
	using System.Linq;

	public static partial class EngineUriResolver
	{
		/// <summary>
		/// An engine started with the "nextserver" switch serves other machines, so it is reached by
		/// the machine's name rather than the loopback address.
		/// </summary>
		private static bool IsServer(int processId)
		{
			return GetProcessCommandlineArguments(processId).Contains("nextserver");
		}
	}
}
