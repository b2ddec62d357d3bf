// This file defines the enumerations for the protocol "ReportingWebRenderer/RenderService.proto".


using Google.Protobuf;
using Google.Protobuf.Reflection;


namespace ReportingWebRenderer {
  #region Enumerations
  /// <summary>
  /// BrowserReloadType
  /// </summary>
  public enum BrowserReloadType {
    /// <summary>
    /// NoReload
    /// </summary>
    [OriginalName("NO_RELOAD")] NoReload = 0,
    /// <summary>
    /// Load
    /// </summary>
    [OriginalName("LOAD")] Load = 1,
    /// <summary>
    /// Reload
    /// </summary>
    [OriginalName("RELOAD")] Reload = 2,
    /// <summary>
    /// ReloadIgnoreCache
    /// </summary>
    [OriginalName("RELOAD_IGNORE_CACHE")] ReloadIgnoreCache = 3,
  }

  /// <summary>
  /// ImageFormat
  /// </summary>
  public enum ImageFormat {
    /// <summary>
    /// None
    /// </summary>
    [OriginalName("NONE")] None = 0,
    /// <summary>
    /// Png
    /// </summary>
    [OriginalName("PNG")] Png = 1,
    /// <summary>
    /// RawBgra
    /// </summary>
    [OriginalName("RAW_BGRA")] RawBgra = 2,
  }

  /// <summary>
  /// LogLevel
  /// </summary>
  public enum LogLevel {
    /// <summary>
    /// Trace
    /// </summary>
    [OriginalName("TRACE")] Trace = 0,
    /// <summary>
    /// Debug
    /// </summary>
    [OriginalName("DEBUG")] Debug = 1,
    /// <summary>
    /// Info
    /// </summary>
    [OriginalName("INFO")] Info = 2,
    /// <summary>
    /// Warn
    /// </summary>
    [OriginalName("WARN")] Warn = 3,
    /// <summary>
    /// Err
    /// </summary>
    [OriginalName("ERR")] Err = 4,
  }

  /// <summary>
  /// MetricsType
  /// </summary>
  public enum MetricsType {
    /// <summary>
    /// All
    /// </summary>
    [OriginalName("ALL")] All = 0,
    /// <summary>
    /// CpuMain
    /// </summary>
    [OriginalName("CPU_MAIN")] CpuMain = 1,
    /// <summary>
    /// CpuAllRenderers
    /// </summary>
    [OriginalName("CPU_ALL_RENDERERS")] CpuAllRenderers = 2,
    /// <summary>
    /// MemoryMain
    /// </summary>
    [OriginalName("MEMORY_MAIN")] MemoryMain = 3,
    /// <summary>
    /// MemoryAllRenderers
    /// </summary>
    [OriginalName("MEMORY_ALL_RENDERERS")] MemoryAllRenderers = 4,
    /// <summary>
    /// ActiveWorkers
    /// </summary>
    [OriginalName("ACTIVE_WORKERS")] ActiveWorkers = 5,
    /// <summary>
    /// EnqueuedRequests
    /// </summary>
    [OriginalName("ENQUEUED_REQUESTS")] EnqueuedRequests = 6,
    /// <summary>
    /// ReqBrowserDurationMsec
    /// </summary>
    [OriginalName("REQ_BROWSER_DURATION_MSEC")] ReqBrowserDurationMsec = 7,
    /// <summary>
    /// ReqJsDurationMsec
    /// </summary>
    [OriginalName("REQ_JS_DURATION_MSEC")] ReqJsDurationMsec = 8,
    /// <summary>
    /// ReqPixels
    /// </summary>
    [OriginalName("REQ_PIXELS")] ReqPixels = 9,
    /// <summary>
    /// ReqOperationResult
    /// </summary>
    [OriginalName("REQ_OPERATION_RESULT")] ReqOperationResult = 10,
  }

  /// <summary>
  /// OperationResult
  /// </summary>
  public enum OperationResult {
    /// <summary>
    /// UnknownResult
    /// </summary>
    [OriginalName("UNKNOWN_RESULT")] UnknownResult = 0,
    /// <summary>
    /// SuccessResult
    /// </summary>
    [OriginalName("SUCCESS_RESULT")] SuccessResult = 1,
    /// <summary>
    /// ErrorLoadurlTimeoutResult
    /// </summary>
    [OriginalName("ERROR_LOADURL_TIMEOUT_RESULT")] ErrorLoadurlTimeoutResult = 2,
    /// <summary>
    /// ErrorRenderTimeoutResult
    /// </summary>
    [OriginalName("ERROR_RENDER_TIMEOUT_RESULT")] ErrorRenderTimeoutResult = 3,
    /// <summary>
    /// ErrorJsTimeoutResult
    /// </summary>
    [OriginalName("ERROR_JS_TIMEOUT_RESULT")] ErrorJsTimeoutResult = 4,
    /// <summary>
    /// ErrorCouldNotSetCookiesResult
    /// </summary>
    [OriginalName("ERROR_COULD_NOT_SET_COOKIES_RESULT")] ErrorCouldNotSetCookiesResult = 5,
    /// <summary>
    /// ErrorMaxJsAttemptsExceededResult
    /// </summary>
    [OriginalName("ERROR_MAX_JS_ATTEMPTS_EXCEEDED_RESULT")] ErrorMaxJsAttemptsExceededResult = 6,
    /// <summary>
    /// ErrorMaxPaintAttemptsExceededResult
    /// </summary>
    [OriginalName("ERROR_MAX_PAINT_ATTEMPTS_EXCEEDED_RESULT")] ErrorMaxPaintAttemptsExceededResult = 7,
    /// <summary>
    /// ErrorInvalidStrategy
    /// </summary>
    [OriginalName("ERROR_INVALID_STRATEGY")] ErrorInvalidStrategy = 8,
    /// <summary>
    /// ErrorGenericResult
    /// </summary>
    [OriginalName("ERROR_GENERIC_RESULT")] ErrorGenericResult = 9,
    /// <summary>
    /// RequestEnqueuedResult
    /// </summary>
    [OriginalName("REQUEST_ENQUEUED_RESULT")] RequestEnqueuedResult = 10,
    /// <summary>
    /// RequestRunningResult
    /// </summary>
    [OriginalName("REQUEST_RUNNING_RESULT")] RequestRunningResult = 11,
    /// <summary>
    /// RequestNofoundResult
    /// </summary>
    [OriginalName("REQUEST_NOFOUND_RESULT")] RequestNofoundResult = 12,
    /// <summary>
    /// ErrorNotfoundWorkerPoolId
    /// </summary>
    [OriginalName("ERROR_NOTFOUND_WORKER_POOL_ID")] ErrorNotfoundWorkerPoolId = 13,
    /// <summary>
    /// WorkerPoolOnStopping
    /// </summary>
    [OriginalName("WORKER_POOL_ON_STOPPING")] WorkerPoolOnStopping = 14,
    /// <summary>
    /// ErrorReservedWorkerPoolId
    /// </summary>
    [OriginalName("ERROR_RESERVED_WORKER_POOL_ID")] ErrorReservedWorkerPoolId = 15,
    /// <summary>
    /// ErrorUnboundWorkerPoolId
    /// </summary>
    [OriginalName("ERROR_UNBOUND_WORKER_POOL_ID")] ErrorUnboundWorkerPoolId = 16,
    /// <summary>
    /// ErrorCookieSetTimeoutResultId
    /// </summary>
    [OriginalName("ERROR_COOKIE_SET_TIMEOUT_RESULT_ID")] ErrorCookieSetTimeoutResultId = 17,
    /// <summary>
    /// ErrorBadRequest
    /// </summary>
    [OriginalName("ERROR_BAD_REQUEST")] ErrorBadRequest = 18,
  }

  /// <summary>
  /// SettingsType
  /// </summary>
  public enum SettingsType {
    /// <summary>
    /// Logger
    /// </summary>
    [OriginalName("LOGGER")] Logger = 0,
  }

  /// <summary>
  /// TextEncoding
  /// </summary>
  public enum TextEncoding {
    /// <summary>
    /// Utf8
    /// </summary>
    [OriginalName("UTF8")] Utf8 = 0,
  }

  /// <summary>
  /// TextFormat
  /// </summary>
  public enum TextFormat {
    /// <summary>
    /// UndefinedTextFormat
    /// </summary>
    [OriginalName("UNDEFINED_TEXT_FORMAT")] UndefinedTextFormat = 0,
    /// <summary>
    /// Html
    /// </summary>
    [OriginalName("HTML")] Html = 1,
    /// <summary>
    /// Svg
    /// </summary>
    [OriginalName("SVG")] Svg = 2,
    /// <summary>
    /// Jsondata
    /// </summary>
    [OriginalName("JSONDATA")] Jsondata = 3,
  }

  #endregion

} // END ReportingWebRenderer namespace
