using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="Blob"/>.
	/// </summary>
	[ValueClass]
	public interface IBlob
	{
	}
}
