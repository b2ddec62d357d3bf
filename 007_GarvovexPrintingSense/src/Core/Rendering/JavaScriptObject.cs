using System;

namespace Garvovex.Printing.Sense.Core.Rendering
{
	/// <summary>
	/// The base class for your C# class that you need to pass to the render engine using the RegisterJavaScriptObject command
	/// </summary>
	/// <remarks>
	/// This class must be inherited and provided to the rendering engine by using the RegisterJavaScriptObject so that the methods and properties are available to javascript in the rendering engine
	/// </remarks>
	public abstract class JavaScriptObject : MarshalByRefObject
	{
		/// <summary>
		/// Deriving from MarshalByRefObject lets JavaScript in the browser process call instances
		/// by reference instead of receiving a serialized copy.
		/// </summary>
		protected JavaScriptObject()
		{
			
		}
	}
}
