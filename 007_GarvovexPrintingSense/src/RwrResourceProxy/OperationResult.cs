// This file defines the enumeration types used in our protocol buffers.
//
// The labels `ORIGINAL_NAME` preserves the original name of the enumerations when
// protobuf auto-magically switches to CamelCase.

using Google.Protobuf.Reflection;


namespace RwrResourceProxy {
  #region Enumerations

  /// <summary>
  /// General RwrResourceProxy operation result reported back to you,
  /// in the GetResourceResponse::code and SetResourceResponse::code fields.
  /// </summary>
  public enum OperationResult {
    /// <summary>
    /// General RwrResourceProxy operation result for Get/Set Resource reported back to you,
    /// in the GetResourceResponse::code and SetResourceResponse::code fields when the request succeeded.
    ///
    /// </summary>
    [OriginalName("SUCCESS_RESULT")] SuccessResult = 1,

    /// <summary>
    /// General RwrResourceProxy error operation result for Get/Set Resource reported back to you,
    /// in the GetResourceResponse::code and SetResourceResponse::code fields when the request failed for a reason
    /// other than resource being not found.
    ///
    /// </summary>
    [OriginalName("GENERIC_ERROR_RESULT")] GenericErrorResult = 2,

    /// <summary>
    /// General RwrResourceProxy operation result for Get/Set Resource reported back to you,
    /// in the GetResourceResponse::code and SetResourceResponse::code fields when the resource mentioned in the request is NOT FOUND.
    ///
    /// </summary>
    [OriginalName("RESOURCE_NOTFOUND_RESULT")] ResourceNotfoundResult = 3,

    /// <summary>
    /// generic placeholder for a kind of situation that has not happened yet (yet the operation was reported in a response envelope).
    /// </summary>
    [OriginalName("UNKNOWN_RESULT")] UnknownResult = 0,
  }

  #endregion

}  // namespace RwrResourceProxy
