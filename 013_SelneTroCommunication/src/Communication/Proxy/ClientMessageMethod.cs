/*
 * Names the methods of messages meant for a client and sends them as strings, not numbers.
 * StringEnumConverter writes and reads each member by its EnumMember value, so LicenseAccessDenied
 * appears in JSON as "OnLicenseAccessDenied". A C# member can therefore be renamed without
 * changing the JSON form. Editing a Value string changes what is written and what earlier JSON can
 * still be read back into.
 */
namespace SelneTro.Communication.Communication.Proxy
{
    using System.Runtime.Serialization;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    [DataContract(Name = "method")]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ClientMessageMethod
    {
        /// <summary>
        /// None is value 0, so an unassigned field of this type holds it. Having no EnumMember, it
        /// is written under its own name, "None".
        /// </summary>
        None,

        [EnumMember(Value = "OnLicenseAccessDenied")]
        LicenseAccessDenied,

        [EnumMember(Value = "OnLicenseAccessDeniedPendingUserSync")]
        LicenseAccessDeniedPendingUserSync,

        [EnumMember(Value = "OnSessionClosed")]
        SessionClosed,

        [EnumMember(Value = "OnSessionLoggedOut")]
        SessionLoggedOut,

        [EnumMember(Value = "OnSessionTimedOut")]
        SessionTimedOut,

        [EnumMember(Value = "OnEngineWebsocketFailed")]
        EngineWebsocketFailed,

        [EnumMember(Value = "OnNoEngineAvailable")]
        NoEngineAvailable,

        [EnumMember(Value = "OnAuthenticationInformation")]
        AuthenticationInformation,

        [EnumMember(Value = "OnRepositoryWebsocketFailed")]
        RepositoryWebsocketFailed,

        [EnumMember(Value = "OnNoRepositoryAvailable")]
        NoRepositoryAvailable,

        [EnumMember(Value = "OnDataPrepServiceWebsocketFailed")]
        DataPrepServiceWebsocketFailed,

        [EnumMember(Value = "OnNoDataPrepServiceAvailable")]
        NoDataPrepServiceAvailable,

        [EnumMember(Value = "OnNoPrintingServiceAvailable")]
        NoPrintingServiceAvailable,

        [EnumMember(Value = "OnMaxParallelSessionsExceeded")]
        MaxParallelSessionsExceeded,

        [EnumMember(Value = "OnExcessLicenseAssignment")]
        ExcessLicenseAssignment,

        [EnumMember(Value = "OnEngineSessionLost")]
        EngineSessionLost,

        [EnumMember(Value = "OnResourceCommunicationError")]
        ResourceCommunicationError,

        [EnumMember(Value = "OnPersistenceLevel")]
        PersistenceLevel,

        [EnumMember(Value = "OnAuthorizationHandler")]
        AuthorizationHandler,

        [EnumMember(Value = "OnUnmanaged")]
        Unmanaged,

        /// <summary>
        /// Unknown also has no EnumMember, so its JSON form is simply "Unknown".
        /// </summary>
        Unknown,
    }
}
