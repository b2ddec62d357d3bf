/*
 * Read-only view of one difference between structures: its kind, path segments, and old and new
 * values and types as strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	public interface IStructureDiff
	{
		StructureDiff.DiffType Type { get; }

		List<string> Path { get; }

		string OldValue { get; }

		string NewValue { get; }

		string OldType { get; }

		string NewType { get; }
	}
}
