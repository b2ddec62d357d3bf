using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Drawing;

using Garvovex.Printing.Sense.Core.Rendering;

namespace Garvovex.Printing.Sense.Core.Rendering
{
	/// <summary>
	/// Entry point into the separate browser process. Code passed to it runs remotely, so its
	/// arguments must be serializable or MarshalByRefObject.
	/// </summary>
	public interface IRenderBrowser
	{
		TResult RemoteExecute<TResult>(Func<TResult> code);
		TResult RemoteExecute<T1, TResult>(T1 arg, Func<T1, TResult> code);
		TResult RemoteExecute<T1, T2, TResult>(T1 arg1, T2 arg2, Func<T1, T2, TResult> code);
		TResult RemoteExecute<T1, T2, T3, TResult>(T1 arg1, T2 arg2, T3 arg3, Func<T1, T2, T3, TResult> code);
		TResult RemoteExecute<T1, T2, T3, T4, T5, TResult>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, Func<T1, T2, T3, T4, T5, TResult> code);
		/// <summary>
		/// Remote execution of a MethodInfo. Used internally to support proxied object creation.
		/// </summary>
		/// <param name="target">Instance against which to execute the method info. Null if static method.</param>
		/// <param name="method"><see cref="MethodInfo"/> object describing method to execute. The <paramref name="target"/> object's type should contain this method.</param>
		/// <param name="arguments">Array of arguments to pass to method indicated bye <paramref name="method"/>.</param>
		void RemoteExecute(object target, MethodInfo method, ref Object[] arguments);
		/// <summary>
		/// Remote execution of a MethodInfo that has non-void return type. Used internally to support proxied object creation.
		/// </summary>
		/// <param name="target">Instance against which to execute the method info. Null if static method.</param>
		/// <param name="method"><see cref="MethodInfo"/> object describing method to execute. The <paramref name="target"/> object's type should contain this method.</param>
		/// <param name="arguments">Array of arguments to pass the method indicated by <paramref name="method"/></param>
		/// <typeparam name="T">Type to return. Should be the expected return type of the method.</typeparam>
		/// <returns>Object returned from method call.</returns>
		T RemoteExecute<T>(object target, MethodInfo method, ref Object[] arguments);

		/// <summary>
		/// Returns the existing server with this id, or creates one. The init callback runs when a
		/// page is set up.
		/// </summary>
		IRenderBrowserServer GetOrAdd(string id, RemoteAction<IRenderBrowserInitPage> onPageInitialize, bool resetDpiAndZoomOnEachRequest = true);
		IRenderBrowserServer GetOrAdd(string id, RemoteAction<IRenderBrowserInitPage> onPageInitialize, RemoteAction<IRenderBrowserPage> pageOnBeginRenderLoop, bool resetDpiAndZoomOnEachRequest = true);
		IRenderBrowserServer GetOrAdd(string id, int renderers, RemoteAction<IRenderBrowserInitPage> onPageInitialize, bool resetDpiAndZoomOnEachRequest = true);
		/// <summary>
		/// This overload takes plain delegates instead of RemoteAction wrappers.
		/// </summary>
		IRenderBrowserServer GetOrAdd(string id, int renderers, Action<IRenderBrowserInitPage> onPageInitialize, Action<IRenderBrowserPage> onPageBeginRenderLoop, bool resetDpiAndZoomOnEachRequest = true);

		void Kill();
	}

	/// <summary>
	/// These callbacks are valid only during page initialization.
	/// </summary>
	public interface IRenderBrowserInitPage
	{
		/// <summary>
		/// Intercepting url requests with content returning the content of the specified stream. Must be called on onPageInitialize callback.
		/// </summary>
		void RegisterUrlResponseContent(Uri url, Stream stream);

		/// <summary>
		/// Intercepting url requests with content returning the content loaded from disk accordingly to given path (path accept both files and directories).
		/// Must be called on onPageInitialize callback.
		/// </summary>
		void RegisterUrlResponseFileOrDirectory(Uri url, string path);

		/// <summary>
		/// JavaScriptObject allow communication between javascript code in the rendering browse and C#. It can contain properties and methods with complex parameter types that are translated automatically in javascript objects. 
		/// Use EvaluateJavaScript / ExecuteJavaScript to access objects from the javascript code in the rendering engine.
		/// Warning: c# code will be executed on another thread context. Application code invoked by c# proxies must accept this.
		/// </summary>
		/// <example>
		/// See page.UrlResponse or page.RegisterJavaScriptObjectMethod for a complete example.
		/// </example>
		/// <param name="objectName">The javascript variable name assigned to this c# object in the rendering engine. You can use this object by calling window[objectName]. For example, objectName nugetLocalRepository is used in window.nugetLocalRepository</param>
		/// <param name="type">The type of the object</param>
		/// <param name="parameters">Parameters required to build the type</param>
		JavaScriptObject RegisterJavaScriptObject(string objectName, Type type, params object[] parameters);

		/// <summary>
		/// Intercepting url requests using the registered lambda. If both UrlResponse or RegisterUrlResponse are set, the lambda takes precedence.
		/// </summary>
		void RegisterHandlerByLambda(string urlPrefix, Func<string, Stream> lambda);
	}

	public interface IRenderBrowserPage
	{
		/// <summary>
		/// Navigate to an url. will wait until it's loaded
		/// </summary>
		/// <param name="url">The url</param>
		void Load(Uri url);

		/// <summary>
		/// Gets the JavaScriptObject that was registered with RegisterJavaScriptObject and can be used to [react differently according to the page]
		/// </summary>
		/// <param name="type">The type of the object, this MUST be the same type that was registered by using RegisterJavaScriptObject</param>
		/// <param name="objectName">The javascript variable name the object was registered with</param>
		JavaScriptObject GetJavaScriptObject(Type type, string objectName);

		/// <summary>
		/// Executes the given JavaScript code.  
		/// </summary>
		/// <param name="javaScriptCode">The javaScriptCode.</param>
		/// <param name="cancellationToken">(Optional) CancellationToken to Cancel the action.</param>
		void ExecuteJavaScript(string javaScriptCode, bool waitExecution = false);

		/// <summary>
		/// Same as the overload above, but can be cancelled through the token.
		/// </summary>
		void ExecuteJavaScript(string javaScriptCode, CancellationToken cancellationToken);

		/// <summary>
		/// Evaluates the given JavaScript code as a task.
		/// </summary>
		/// <param name="javaScriptCode">The javaScriptCode.</param>
		/// <param name="cancellationToken">(Optional) CancellationToken to Cancel the action.</param>
		/// <returns>Object of type T passed by the JavaScript code.</returns>
		/// <exception cref="System.InvalidOperationException">Cannot evaluate JavaScript</exception>
		object EvaluateJavaScript(string javaScriptCode);

		/// <summary>
		/// Evaluates the given JavaScript code as a task.
		/// </summary>
		/// <typeparam name="T">Object type to be returned</typeparam>
		/// <param name="javaScriptCode">The javaScriptCode.</param>
		/// <param name="cancellationToken">(Optional) CancellationToken to Cancel the action.</param>
		/// <returns>Object of type T passed by the JavaScript code.</returns>
		/// <exception cref="System.InvalidOperationException">Cannot evaluate JavaScript</exception>
		T EvaluateJavaScript<T>(string javaScriptCode);

		/// <summary>
		/// Evaluates the given JavaScript code as a task.
		/// </summary>
		/// <typeparam name="T">Object type to be returned</typeparam>
		/// <param name="javaScriptCode">The javaScriptCode.</param>
		/// <param name="cancellationToken">(Optional) CancellationToken to Cancel the action.</param>
		/// <returns>Object of type T passed by the JavaScript code.</returns>
		/// <exception cref="System.InvalidOperationException">Cannot evaluate JavaScript</exception>
		T EvaluateJavaScript<T>(string javaScriptCode, CancellationToken cancellationToken);

		/// <summary>
		/// Evaluates the given JavaScript code as a task.
		/// </summary>
		/// <typeparam name="T">Object type to be returned</typeparam>
		/// <param name="javaScriptCode">The javaScriptCode.</param>
		/// <param name="cancellationToken">(Optional) CancellationToken to Cancel the action.</param>
		/// <returns>Object of type T passed by the JavaScript code.</returns>
		/// <exception cref="System.InvalidOperationException">Cannot evaluate JavaScript</exception>
		T EvaluateJavaScript<T>(string javaScriptCode, T defaultResult, bool trapExceptionAndReturnDefault = true);
		/// <summary>
		/// When trapExceptionAndReturnDefault is true, evaluation errors return defaultResult
		/// instead of throwing.
		/// </summary>
		T EvaluateJavaScript<T>(string javaScriptCode, T defaultResult, CancellationToken cancellationToken, bool trapExceptionAndReturnDefault = true);

		/// <summary>
		/// Begins the asynchronous frame elaboration so that screen updates are captured
		/// </summary>
		void BeginFrameElaboration(Func<Bitmap, bool> filterFrame);

		void BeginFrameElaboration(Func<IRenderBrowserPageFrame, bool> filterFrame);

		void BeginFrameElaboration<T1>(Func<IRenderBrowserPageFrame, T1, bool> filterFrame, T1 arg1);

		/// <summary>
		/// T1 and T2 are limited to value types, unlike the other overloads.
		/// </summary>
		void BeginFrameElaboration<T1, T2>(Func<IRenderBrowserPageFrame, T1, T2, bool> filterFrame, T1 arg1, T2 arg2) where T1 : struct where T2 : struct;

		void BeginFrameElaboration<T1, T2, T3>(Func<IRenderBrowserPageFrame, T1, T2, T3, bool> filterFrame, T1 arg1, T2 arg2, T3 arg3);
		/// <summary>
		/// Ends the asynchronous screenshot capturing
		/// </summary>
		void EndFrameElaboration();

		/// <summary>
		/// Takes a picture right now in the desidered format
		/// </summary>
		/// <param name="imageType">Type of image to be returned</param>
		/// <returns>The byte-array of the Bitmap. Please note that each call is per-call independent and will return the picture '
		/// of the exact time the method has been invoked (and not every time the thumbnail needs updating, like in the capturing - mode)</returns>
		byte[] TakePicture(ImageType imageType);

		/// <summary>
		/// frameId identifies the captured frame, so callers can tell whether a new frame has
		/// arrived.
		/// </summary>
		byte[] TakeFrame(ImageType imageType, out int frameId);
		byte[] TakeFrame(ImageType imageType, out int frameId, CancellationToken cancellationToken);
		byte[] TakeFrame(ImageType imageType, int customDpi, out int frameId);
		byte[] TakeFrame(ImageType imageType, int customDpi, out int frameId, CancellationToken cancellationToken);
		byte[] TakeFrame(ImageType imageType, int customDpi, Size resizeTo, out int frameId);
		byte[] TakeFrame(ImageType imageType, int customDpi, Size resizeTo, out int frameId, CancellationToken cancellationToken);
		/// <summary>
		/// Blocks until the page produces another frame. The bool reports whether one arrived.
		/// </summary>
		bool WaitForNewFrame();

		bool WaitForNewFrame(CancellationToken cancellationToken);

		/// <summary>
		/// Waits up to the given time for a frame, then returns whatever frame is current.
		/// </summary>
		byte[] WaitForFrame(int maximumWaitBeforeTakingCurrent);

		void ThrashAndRecycle();

		/// <summary>
		/// Size of the inner page. Remote.
		/// </summary>
		/// <remarks>
		/// Native client sizes are rounded to 20 bits. Solution: always set size through setter which allows correct inner client sizing.
		/// </remarks>
		Size Size { get; set; }
		/// <summary>
		/// DPI of the page. Setting will resize the page. Remote.
		/// </summary>
		int? Dpi { get; set; }
		/// <summary>
		/// Zoom factor of the page. Similar to CSS zoom. Setting will resize page. Remote.
		/// </summary>
		double Zoom { get; set; }
	}

	/// <summary>
	/// One captured frame. The indexer reads a pixel color at x, y.
	/// </summary>
	public interface IRenderBrowserPageFrame
	{
		int Width { get; }
		int Height { get; }
		Color this[int x, int y] { get; }
		Bitmap GetBitmap();
	}
}
