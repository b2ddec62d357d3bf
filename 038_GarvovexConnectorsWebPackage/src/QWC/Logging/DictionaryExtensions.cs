/*
 * Adds a key only if it is absent, so the first value stays and a duplicate key never throws.
 */
using System.Collections.Generic;

namespace Garvovex.Connectors.WebPackage.QWC.Logging
{
	public static class DictionaryExtensions
	{
		public static void AddIfNotPresent(this IDictionary<string, string> dictionary, string key, string value)
		{
			if (!dictionary.ContainsKey(key))
			{
				dictionary.Add(key, value);
			}
		}
	}
}
