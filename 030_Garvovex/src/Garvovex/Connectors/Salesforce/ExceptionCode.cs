using System.ServiceModel;
using System.Xml.Serialization;

namespace Garvovex.Connectors.Salesforce
{
  #region partner_async_types.cs

  /// <remarks/>
  [System.Serializable]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:fault.partner.soap.sforce.com")]
  public enum ExceptionCode : int
  {
    /// <remarks/>
    ADAPTER_ERROR,

    /// <remarks/>
    ADAPTER_VALIDATION_EXCEPTION,

    /// <remarks/>
    APEX_REST_SERVICES_DISABLED,

    /// <remarks/>
    APEX_TRIGGER_COUPLING_LIMIT,

    /// <remarks/>
    API_CURRENTLY_DISABLED,

    /// <remarks/>
    API_DISABLED_FOR_ORG,

    /// <remarks/>
    ARGUMENT_OBJECT_PARSE_ERROR,

    /// <remarks/>
    ASYNC_OPERATION_LOCATOR,

    /// <remarks/>
    ASYNC_QUERY_UNSUPPORTED_QUERY,

    /// <remarks/>
    BATCH_PROCESSING_HALTED,

    /// <remarks/>
    BIG_OBJECT_UNSUPPORTED_OPERATION,

    /// <remarks/>
    BILLING_ENTITIES_NO_ACCESS,

    /// <remarks/>
    CANNOT_DELETE_ENTITY,

    /// <remarks/>
    CANNOT_DELETE_OWNER,

    /// <remarks/>
    CANT_ADD_STANDADRD_PORTAL_USER_TO_TERRITORY,

    /// <remarks/>
    CANT_ADD_STANDARD_PORTAL_USER_TO_TERRITORY,

    /// <remarks/>
    CATEGORY_NOT_FOUND,

    /// <remarks/>
    CIRCULAR_OBJECT_GRAPH,

    /// <remarks/>
    CLIENT_NOT_ACCESSIBLE_FOR_USER,

    /// <remarks/>
    CLIENT_REQUIRE_UPDATE_FOR_USER,

    /// <remarks/>
    CLONE_FIELD_INTEGRITY_EXCEPTION,

    /// <remarks/>
    CLONE_NOT_SUPPORTED,

    /// <remarks/>
    CONTENT_ALREADY_AN_ASSET_EXCEPTION,

    /// <remarks/>
    CONTENT_CUSTOM_DOWNLOAD_EXCEPTION,

    /// <remarks/>
    CONTENT_HUB_AUTHENTICATION_EXCEPTION,

    /// <remarks/>
    CONTENT_HUB_FILE_DOWNLOAD_EXCEPTION,

    /// <remarks/>
    CONTENT_HUB_FILE_HAS_NO_URL_EXCEPTION,

    /// <remarks/>
    CONTENT_HUB_FILE_NOT_FOUND_EXCEPTION,

    /// <remarks/>
    CONTENT_HUB_INVALID_OBJECT_TYPE_EXCEPTION,

    /// <remarks/>
    CONTENT_HUB_INVALID_PAGE_NUMBER_EXCEPTION,

    /// <remarks/>
    CONTENT_HUB_INVALID_PAYLOAD,

    /// <remarks/>
    CONTENT_HUB_INVALID_RENDITION_PAGE_NUMBER_EXCEPTION,

    /// <remarks/>
    CONTENT_HUB_ITEM_TYPE_NOT_FOUND_EXCEPTION,

    /// <remarks/>
    CONTENT_HUB_OBJECT_NOT_FOUND_EXCEPTION,

    /// <remarks/>
    CONTENT_HUB_OPERATION_NOT_SUPPORTED_EXCEPTION,

    /// <remarks/>
    CONTENT_HUB_SECURITY_EXCEPTION,

    /// <remarks/>
    CONTENT_HUB_TIMEOUT_EXCEPTION,

    /// <remarks/>
    CONTENT_HUB_UNEXPECTED_EXCEPTION,

    /// <remarks/>
    CONTENT_IMAGE_SCALING_INVALID_ARGUMENTS_EXCEPTION,

    /// <remarks/>
    CONTENT_IMAGE_SCALING_INVALID_IMAGE_EXCEPTION,

    /// <remarks/>
    CONTENT_IMAGE_SCALING_MAX_RENDITIONS_EXCEPTION,

    /// <remarks/>
    CONTENT_IMAGE_SCALING_TIMEOUT_EXCEPTION,

    /// <remarks/>
    CONTENT_IMAGE_SCALING_UNKNOWN_EXCEPTION,

    /// <remarks/>
    CUSTOM_METADATA_LIMIT_EXCEEDED,

    /// <remarks/>
    CUSTOM_SETTINGS_LIMIT_EXCEEDED,

    /// <remarks/>
    DATACLOUD_API_CLIENT_EXCEPTION,

    /// <remarks/>
    DATACLOUD_API_DISABLED_EXCEPTION,

    /// <remarks/>
    DATACLOUD_API_INVALID_QUERY_EXCEPTION,

    /// <remarks/>
    DATACLOUD_API_SERVER_BUSY_EXCEPTION,

    /// <remarks/>
    DATACLOUD_API_SERVER_EXCEPTION,

    /// <remarks/>
    DATACLOUD_API_TIMEOUT_EXCEPTION,

    /// <remarks/>
    DATACLOUD_API_UNAVAILABLE,

    /// <remarks/>
    DATA_INTEGRATION_INPUT_ERROR,

    /// <remarks/>
    DATA_INTEGRATION_NOT_FOUND,

    /// <remarks/>
    DATA_INTEGRATION_NO_ACCESS,

    /// <remarks/>
    DATA_INTEGRATION_PACKAGE_ERROR,

    /// <remarks/>
    DATA_INTEGRATION_SERVER_ERROR,

    /// <remarks/>
    DATA_INTEGRATION_VENDOR_SETUP_ERROR,

    /// <remarks/>
    DEPENDENCY_API_UNSUPPORTED_EXCEPTION,

    /// <remarks/>
    DUPLICATE_ARGUMENT_VALUE,

    /// <remarks/>
    DUPLICATE_VALUE,

    /// <remarks/>
    EMAIL_BATCH_SIZE_LIMIT_EXCEEDED,

    /// <remarks/>
    EMAIL_TO_CASE_INVALID_ROUTING,

    /// <remarks/>
    EMAIL_TO_CASE_LIMIT_EXCEEDED,

    /// <remarks/>
    EMAIL_TO_CASE_NOT_ENABLED,

    /// <remarks/>
    ENTITY_NOT_QUERYABLE,

    /// <remarks/>
    ENVIRONMENT_HUB_MEMBERSHIP_CONFLICT,

    /// <remarks/>
    EXCEEDED_ID_LIMIT,

    /// <remarks/>
    EXCEEDED_LEAD_CONVERT_LIMIT,

    /// <remarks/>
    EXCEEDED_MAX_FILTER_ENTITIES,

    /// <remarks/>
    EXCEEDED_MAX_SEMIJOIN_SUBSELECTS,

    /// <remarks/>
    EXCEEDED_MAX_SIZE_REQUEST,

    /// <remarks/>
    EXCEEDED_MAX_SOBJECTS,

    /// <remarks/>
    EXCEEDED_MAX_TYPES_LIMIT,

    /// <remarks/>
    EXCEEDED_QUOTA,

    /// <remarks/>
    EXTERNAL_OBJECT_AUTHENTICATION_EXCEPTION,

    /// <remarks/>
    EXTERNAL_OBJECT_CONNECTION_EXCEPTION,

    /// <remarks/>
    EXTERNAL_OBJECT_EXCEPTION,

    /// <remarks/>
    EXTERNAL_OBJECT_UNSUPPORTED_EXCEPTION,

    /// <remarks/>
    EXTERNAL_SERVICE_AUTHENTICATION_EXCEPTION,

    /// <remarks/>
    EXTERNAL_SERVICE_CONNECTION_EXCEPTION,

    /// <remarks/>
    EXTERNAL_SERVICE_DATA_EXCEPTION,

    /// <remarks/>
    EXTERNAL_SERVICE_EXCEPTION,

    /// <remarks/>
    EXTERNAL_SERVICE_INVALID_STATE_EXCEPTION,

    /// <remarks/>
    EXTERNAL_SERVICE_UNSUPPORTED_EXCEPTION,

    /// <remarks/>
    FEDERATED_SEARCH_ERROR,

    /// <remarks/>
    FEED_NOT_ENABLED_FOR_OBJECT,

    /// <remarks/>
    FUNCTIONALITY_NOT_ENABLED,

    /// <remarks/>
    FUNCTIONALITY_TEMPORARILY_UNAVAILABLE,

    /// <remarks/>
    GMAIL_ROUTING_CREATION_NOT_ALLOWED,

    /// <remarks/>
    ID_REQUIRED,

    /// <remarks/>
    ILLEGAL_QUERY_PARAMETER_VALUE,

    /// <remarks/>
    INACTIVE_OWNER_OR_USER,

    /// <remarks/>
    INACTIVE_PORTAL,

    /// <remarks/>
    INDEX_NOT_FOUND,

    /// <remarks/>
    INSERT_UPDATE_DELETE_NOT_ALLOWED_DURING_MAINTENANCE,

    /// <remarks/>
    INSTALL_KEY_INVALID,

    /// <remarks/>
    INSTALL_KEY_REQUIRED,

    /// <remarks/>
    INSUFFICIENT_ACCESS,

    /// <remarks/>
    INSUFFICIENT_ACCESS_APEX_METADATA_DEPLOY,

    /// <remarks/>
    INTERNAL_CANVAS_ERROR,

    /// <remarks/>
    INVALID_ASSIGNMENT_RULE,

    /// <remarks/>
    INVALID_AUTH_HEADER,

    /// <remarks/>
    INVALID_BATCH_REQUEST,

    /// <remarks/>
    INVALID_BATCH_SIZE,

    /// <remarks/>
    INVALID_CLIENT,

    /// <remarks/>
    INVALID_CROSS_REFERENCE_KEY,

    /// <remarks/>
    INVALID_DATE_FORMAT,

    /// <remarks/>
    INVALID_FIELD,

    /// <remarks/>
    INVALID_FILTER_LANGUAGE,

    /// <remarks/>
    INVALID_FILTER_VALUE,

    /// <remarks/>
    INVALID_ID_FIELD,

    /// <remarks/>
    INVALID_INPUT_COMBINATION,

    /// <remarks/>
    INVALID_LOCALE_LANGUAGE,

    /// <remarks/>
    INVALID_LOCATOR,

    /// <remarks/>
    INVALID_LOGIN,

    /// <remarks/>
    INVALID_MULTIPART_REQUEST,

    /// <remarks/>
    INVALID_NEW_PASSWORD,

    /// <remarks/>
    INVALID_OLD_PASSWORD,

    /// <remarks/>
    INVALID_OPERATION,

    /// <remarks/>
    INVALID_OPERATION_WITH_EXPIRED_PASSWORD,

    /// <remarks/>
    INVALID_PACKAGE_VERSION,

    /// <remarks/>
    INVALID_PAGING_OPTION,

    /// <remarks/>
    INVALID_QUERY_FILTER_OPERATOR,

    /// <remarks/>
    INVALID_QUERY_KEY,

    /// <remarks/>
    INVALID_QUERY_LOCATOR,

    /// <remarks/>
    INVALID_QUERY_SCOPE,

    /// <remarks/>
    INVALID_QUERY_VALUE,

    /// <remarks/>
    INVALID_REPLICATION_DATE,

    /// <remarks/>
    INVALID_SEARCH,

    /// <remarks/>
    INVALID_SEARCH_SCOPE,

    /// <remarks/>
    INVALID_SESSION_ID,

    /// <remarks/>
    INVALID_SOAP_HEADER,

    /// <remarks/>
    INVALID_SORT_OPTION,

    /// <remarks/>
    INVALID_SSO_GATEWAY_URL,

    /// <remarks/>
    INVALID_TYPE,

    /// <remarks/>
    INVALID_TYPE_FOR_OPERATION,

    /// <remarks/>
    JIGSAW_ACTION_DISABLED,

    /// <remarks/>
    JIGSAW_IMPORT_LIMIT_EXCEEDED,

    /// <remarks/>
    JIGSAW_REQUEST_NOT_SUPPORTED,

    /// <remarks/>
    JSON_PARSER_ERROR,

    /// <remarks/>
    KEY_HAS_BEEN_DESTROYED,

    /// <remarks/>
    LICENSING_DATA_ERROR,

    /// <remarks/>
    LICENSING_UNKNOWN_ERROR,

    /// <remarks/>
    LIMIT_EXCEEDED,

    /// <remarks/>
    LOGIN_CHALLENGE_ISSUED,

    /// <remarks/>
    LOGIN_CHALLENGE_PENDING,

    /// <remarks/>
    LOGIN_DURING_RESTRICTED_DOMAIN,

    /// <remarks/>
    LOGIN_DURING_RESTRICTED_TIME,

    /// <remarks/>
    LOGIN_MUST_USE_SECURITY_TOKEN,

    /// <remarks/>
    MALFORMED_ID,

    /// <remarks/>
    MALFORMED_QUERY,

    /// <remarks/>
    MALFORMED_SEARCH,

    /// <remarks/>
    MISMATCHING_VERSIONS,

    /// <remarks/>
    MISSING_ARGUMENT,

    /// <remarks/>
    MISSING_RECORD,

    /// <remarks/>
    MODIFIED,

    /// <remarks/>
    MULTIPLE_RECORDS_FOUND,

    /// <remarks/>
    MUTUAL_AUTHENTICATION_FAILED,

    /// <remarks/>
    NOT_ACCEPTABLE,

    /// <remarks/>
    NOT_MODIFIED,

    /// <remarks/>
    NO_ACTIVE_DUPLICATE_RULE,

    /// <remarks/>
    NO_RECIPIENTS,

    /// <remarks/>
    NO_SOFTPHONE_LAYOUT,

    /// <remarks/>
    NUMBER_OUTSIDE_VALID_RANGE,

    /// <remarks/>
    OPERATION_TOO_LARGE,

    /// <remarks/>
    ORDER_MANAGEMENT_ACTION_NOT_ALLOWED,

    /// <remarks/>
    ORG_IN_MAINTENANCE,

    /// <remarks/>
    ORG_IS_DOT_ORG,

    /// <remarks/>
    ORG_IS_SIGNING_UP,

    /// <remarks/>
    ORG_LOCKED,

    /// <remarks/>
    ORG_NOT_OWNED_BY_INSTANCE,

    /// <remarks/>
    PASSWORD_LOCKOUT,

    /// <remarks/>
    PORTAL_NO_ACCESS,

    /// <remarks/>
    POST_BODY_PARSE_ERROR,

    /// <remarks/>
    PRODUCT_NOT_FOUND,

    /// <remarks/>
    QAT_HETEROGENOUS_CONTEXT_IDS,

    /// <remarks/>
    QAT_INVALID_CONTEXT_ID,

    /// <remarks/>
    QAT_INVALID_QUICK_ACTION,

    /// <remarks/>
    QUERY_TIMEOUT,

    /// <remarks/>
    QUERY_TOO_COMPLICATED,

    /// <remarks/>
    REALTIME_PROCESSING_TIME_EXCEEDED_LIMIT,

    /// <remarks/>
    RECORD_NOT_FOUND,

    /// <remarks/>
    REPORT_EXPORT_LIMIT_EXCEEDED,

    /// <remarks/>
    REQUEST_LIMIT_EXCEEDED,

    /// <remarks/>
    REQUEST_RUNNING_TOO_LONG,

    /// <remarks/>
    SERVER_UNAVAILABLE,

    /// <remarks/>
    SERVICE_DESK_NOT_ENABLED,

    /// <remarks/>
    SOCIALCRM_FEEDSERVICE_API_CLIENT_EXCEPTION,

    /// <remarks/>
    SOCIALCRM_FEEDSERVICE_API_SERVER_EXCEPTION,

    /// <remarks/>
    SOCIALCRM_FEEDSERVICE_API_UNAVAILABLE,

    /// <remarks/>
    SPECIFICATION_GENERATION_EXCEPTION,

    /// <remarks/>
    SSO_SERVICE_DOWN,

    /// <remarks/>
    SST_ADMIN_FILE_DOWNLOAD_EXCEPTION,

    /// <remarks/>
    STATE_TRANSITION_NOT_ALLOWED,

    /// <remarks/>
    TOO_MANY_APEX_REQUESTS,

    /// <remarks/>
    TOO_MANY_JOBS,

    /// <remarks/>
    TOO_MANY_RECIPIENTS,

    /// <remarks/>
    TOO_MANY_RECORDS,

    /// <remarks/>
    TRIAL_EXPIRED,

    /// <remarks/>
    TXN_SECURITY_APEX_ERROR,

    /// <remarks/>
    TXN_SECURITY_END_A_SESSION,

    /// <remarks/>
    TXN_SECURITY_FAIL_CLOSE,

    /// <remarks/>
    TXN_SECURITY_METERING_ERROR,

    /// <remarks/>
    TXN_SECURITY_NO_ACCESS,

    /// <remarks/>
    TXN_SECURITY_RUNTIME_ERROR,

    /// <remarks/>
    TXN_SECURITY_TWO_FA_REQUIRED,

    /// <remarks/>
    UNABLE_TO_LOCK_ROW,

    /// <remarks/>
    UNKNOWN_ATTACHMENT_EXCEPTION,

    /// <remarks/>
    UNKNOWN_EXCEPTION,

    /// <remarks/>
    UNKNOWN_ORG_SETTING,

    /// <remarks/>
    UNSUPPORTED_API_VERSION,

    /// <remarks/>
    UNSUPPORTED_ATTACHMENT_ENCODING,

    /// <remarks/>
    UNSUPPORTED_CLIENT,

    /// <remarks/>
    UNSUPPORTED_MEDIA_TYPE,

    /// <remarks/>
    WEBSTORE_NOT_FOUND,

    /// <remarks/>
    XML_PARSER_ERROR,
  }

  #endregion
}
