/*
 * Declares the JSON shape of a named integer counter and the operation surface of an internal
 * engine object. Each operation that returns a value comes in four forms: a blocking call, a
 * Task-returning call, a Task call that also takes an AsyncHandle, and a generic call taking an
 * AsyncHandle plus a Func<Response, TResult>. Through its base interfaces, an implementer must
 * also be disposable and raise change notifications.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Garvovex.Engine
{
	using Communication.IO;

	[ValueClass]
	internal interface INxGetQixCounterResult
	{
		/// <summary>
		/// Newtonsoft.Json reads and writes this property under the key qName instead of Name, and
		/// the Value property below is likewise mapped to qValue.
		/// </summary>
		[JsonProperty("qName")]
		string Name { get; set; }

		[JsonProperty("qValue")]
		int Value { get; set; }
	}
}
namespace Garvovex.Engine
{
	using Communication.IO;
	#region Interface Definition

	internal interface IInternalTest : IQixClassBase, IDisposable, IChangeNotifier
	{
		bool Initialised();
		Task<bool> InitialisedAsync();
		Task<bool> InitialisedAsync(AsyncHandle asyncHandle);
		/// <summary>
		/// The generic overload takes a Func&lt;Response, TResult&gt; in place of the fixed bool
		/// result, so the caller's callback decides the task's result type.
		/// </summary>
		Task<TResult> InitialisedAsync<TResult>(AsyncHandle asyncHandle, Func<Response, TResult> onResult);
		bool TestMemoryManagement();
		Task<bool> TestMemoryManagementAsync();
		Task<bool> TestMemoryManagementAsync(AsyncHandle asyncHandle);
		Task<TResult> TestMemoryManagementAsync<TResult>(AsyncHandle asyncHandle, Func<Response, TResult> onResult);
		bool TestNextFileFormat();
		Task<bool> TestNextFileFormatAsync();
		Task<bool> TestNextFileFormatAsync(AsyncHandle asyncHandle);
		Task<TResult> TestNextFileFormatAsync<TResult>(AsyncHandle asyncHandle, Func<Response, TResult> onResult);
		bool BombQRS();
		Task<bool> BombQRSAsync();
		Task<bool> BombQRSAsync(AsyncHandle asyncHandle);
		Task<TResult> BombQRSAsync<TResult>(AsyncHandle asyncHandle, Func<Response, TResult> onResult);
		/// <summary>
		/// The QixName attribute attaches the name qNThreads to the nThreads argument; every data
		/// parameter in this interface carries such a q-prefixed name alongside its C# name.
		/// </summary>
		bool BombQRSParallel([QixName("qNThreads")] int nThreads);
		Task<bool> BombQRSParallelAsync([QixName("qNThreads")] int nThreads);
		Task<bool> BombQRSParallelAsync(AsyncHandle asyncHandle, [QixName("qNThreads")] int nThreads);
		Task<TResult> BombQRSParallelAsync<TResult>(AsyncHandle asyncHandle, Func<Response, TResult> onResult, [QixName("qNThreads")] int nThreads);
		/// <summary>
		/// steps defaults to 0 in each TestLogging overload, so callers may pass only logger and
		/// verbosity; in C# the default comes from the declaration the call binds to, here the
		/// interface.
		/// </summary>
		bool TestLogging([QixName("qLogger")] string logger, [QixName("qVerbosity")] int verbosity, [QixName("qSteps")] int steps = 0);
		Task<bool> TestLoggingAsync([QixName("qLogger")] string logger, [QixName("qVerbosity")] int verbosity, [QixName("qSteps")] int steps = 0);
		Task<bool> TestLoggingAsync(AsyncHandle asyncHandle, [QixName("qLogger")] string logger, [QixName("qVerbosity")] int verbosity, [QixName("qSteps")] int steps = 0);
		Task<TResult> TestLoggingAsync<TResult>(AsyncHandle asyncHandle, Func<Response, TResult> onResult, [QixName("qLogger")] string logger, [QixName("qVerbosity")] int verbosity, [QixName("qSteps")] int steps = 0);
		bool InjectLogMessage([QixName("qLogger")] string logger, [QixName("qVerbosity")] int verbosity, [QixName("qMessage")] string message);
		Task<bool> InjectLogMessageAsync([QixName("qLogger")] string logger, [QixName("qVerbosity")] int verbosity, [QixName("qMessage")] string message);
		Task<bool> InjectLogMessageAsync(AsyncHandle asyncHandle, [QixName("qLogger")] string logger, [QixName("qVerbosity")] int verbosity, [QixName("qMessage")] string message);
		Task<TResult> InjectLogMessageAsync<TResult>(AsyncHandle asyncHandle, Func<Response, TResult> onResult, [QixName("qLogger")] string logger, [QixName("qVerbosity")] int verbosity, [QixName("qMessage")] string message);
		/// <summary>
		/// The element type is NxGetQixCounterResult, a separate name from the
		/// INxGetQixCounterResult interface declared above.
		/// </summary>
		IEnumerable<NxGetQixCounterResult> GetQixCounters();
		Task<IEnumerable<NxGetQixCounterResult>> GetQixCountersAsync();
		Task<IEnumerable<NxGetQixCounterResult>> GetQixCountersAsync(AsyncHandle asyncHandle);
		Task<TResult> GetQixCountersAsync<TResult>(AsyncHandle asyncHandle, Func<Response, TResult> onResult);
		/// <summary>
		/// ResetQixCounters, ClearGenericCache, ClearPersistentSearchIndex, UpdateSetting and
		/// ReInitReservedMacros return nothing, so each has only three forms and no generic
		/// onResult overload.
		/// </summary>
		void ResetQixCounters();
		Task ResetQixCountersAsync();
		Task ResetQixCountersAsync(AsyncHandle asyncHandle);
		void ClearGenericCache();
		Task ClearGenericCacheAsync();
		Task ClearGenericCacheAsync(AsyncHandle asyncHandle);
		void ClearPersistentSearchIndex([QixName("qAppName")] string appName);
		Task ClearPersistentSearchIndexAsync([QixName("qAppName")] string appName);
		Task ClearPersistentSearchIndexAsync(AsyncHandle asyncHandle, [QixName("qAppName")] string appName);
		/// <summary>
		/// UpdateSetting and GetSetting both identify the setting through a parameter named qName,
		/// and the setting value is a string in both directions.
		/// </summary>
		void UpdateSetting([QixName("qName")] string name, [QixName("qValue")] string value);
		Task UpdateSettingAsync([QixName("qName")] string name, [QixName("qValue")] string value);
		Task UpdateSettingAsync(AsyncHandle asyncHandle, [QixName("qName")] string name, [QixName("qValue")] string value);
		string GetSetting([QixName("qName")] string name);
		Task<string> GetSettingAsync([QixName("qName")] string name);
		Task<string> GetSettingAsync(AsyncHandle asyncHandle, [QixName("qName")] string name);
		Task<TResult> GetSettingAsync<TResult>(AsyncHandle asyncHandle, Func<Response, TResult> onResult, [QixName("qName")] string name);
		void ReInitReservedMacros();
		Task ReInitReservedMacrosAsync();
		Task ReInitReservedMacrosAsync(AsyncHandle asyncHandle);
		GetExpiryDatesResult GetExpiryDates();
		Task<GetExpiryDatesResult> GetExpiryDatesAsync();
		Task<GetExpiryDatesResult> GetExpiryDatesAsync(AsyncHandle asyncHandle);
		Task<TResult> GetExpiryDatesAsync<TResult>(AsyncHandle asyncHandle, Func<Response, TResult> onResult);
	}
	#endregion

}
