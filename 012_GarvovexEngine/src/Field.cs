using System.Collections.Generic;
using System.Threading.Tasks;
using Garvovex.Engine.Communication;
using Garvovex.Engine.Communication.IO;

namespace Garvovex.Engine
{
	/// <summary>
	/// A field of an app, as the engine hands it out through GetField; selections are made on it.
	/// </summary>
	public class Field : QixClassBase
	{
		public Field(int handle) : base(handle, "Field") { }

		public bool SelectValues([QixName("qFieldValues")] IEnumerable<FieldValue> fieldValues, [QixName("qToggleMode")] bool toggleMode = false, [QixName("qSoftLock")] bool softLock = false)
		{
			return GarvovexConnection.AwaitResponse(SelectValuesAsync(fieldValues, toggleMode, softLock), nameof(SelectValues), Session.CancellationToken);
		}

		public Task<bool> SelectValuesAsync([QixName("qFieldValues")] IEnumerable<FieldValue> fieldValues, [QixName("qToggleMode")] bool toggleMode = false, [QixName("qSoftLock")] bool softLock = false)
		{
			return Session.SendAsync(new Request(null, Handle, nameof(SelectValues), null, fieldValues, toggleMode, softLock), response => response.Result<bool>("qReturn"));
		}

		public void Clear()
		{
			GarvovexConnection.AwaitResponse(Session.SendAsync(new Request(null, Handle, nameof(Clear), null), response => response.Result<bool>("qReturn")), nameof(Clear), Session.CancellationToken);
		}
	}

	/// <summary>
	/// A variable of an app, as the engine hands it out.
	/// </summary>
	public class Variable : QixClassBase
	{
		public Variable(int handle) : base(handle, "Variable") { }

		public string GetRawContent()
		{
			return GarvovexConnection.AwaitResponse(Session.SendAsync(new Request(null, Handle, nameof(GetRawContent), null), response => response.Result<string>("qReturn")), nameof(GetRawContent), Session.CancellationToken);
		}
	}
}
