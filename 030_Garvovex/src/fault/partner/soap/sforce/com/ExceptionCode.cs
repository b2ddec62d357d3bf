namespace fault.partner.soap.sforce.com
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ExceptionCode", Namespace = "urn:fault.partner.soap.sforce.com")]
    public enum ExceptionCode
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ADAPTER_ERROR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ADAPTER_VALIDATION_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        APEX_REST_SERVICES_DISABLED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        APEX_TRIGGER_COUPLING_LIMIT,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        API_CURRENTLY_DISABLED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        API_DISABLED_FOR_ORG,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ARGUMENT_OBJECT_PARSE_ERROR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ASYNC_OPERATION_LOCATOR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ASYNC_QUERY_UNSUPPORTED_QUERY,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        BATCH_PROCESSING_HALTED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        BIG_OBJECT_UNSUPPORTED_OPERATION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        BILLING_ENTITIES_NO_ACCESS,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CANNOT_DELETE_ENTITY,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CANNOT_DELETE_OWNER,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CANT_ADD_STANDADRD_PORTAL_USER_TO_TERRITORY,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CANT_ADD_STANDARD_PORTAL_USER_TO_TERRITORY,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CATEGORY_NOT_FOUND,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CIRCULAR_OBJECT_GRAPH,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CLIENT_NOT_ACCESSIBLE_FOR_USER,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CLIENT_REQUIRE_UPDATE_FOR_USER,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CLONE_FIELD_INTEGRITY_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CLONE_NOT_SUPPORTED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_ALREADY_AN_ASSET_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_CUSTOM_DOWNLOAD_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_AUTHENTICATION_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_FILE_DOWNLOAD_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_FILE_HAS_NO_URL_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_FILE_NOT_FOUND_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_INVALID_OBJECT_TYPE_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_INVALID_PAGE_NUMBER_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_INVALID_PAYLOAD,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_INVALID_RENDITION_PAGE_NUMBER_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_ITEM_TYPE_NOT_FOUND_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_OBJECT_NOT_FOUND_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_OPERATION_NOT_SUPPORTED_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_SECURITY_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_TIMEOUT_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_UNEXPECTED_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_IMAGE_SCALING_INVALID_ARGUMENTS_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_IMAGE_SCALING_INVALID_IMAGE_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_IMAGE_SCALING_MAX_RENDITIONS_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_IMAGE_SCALING_TIMEOUT_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_IMAGE_SCALING_UNKNOWN_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CUSTOM_METADATA_LIMIT_EXCEEDED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CUSTOM_SETTINGS_LIMIT_EXCEEDED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATACLOUD_API_CLIENT_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATACLOUD_API_DISABLED_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATACLOUD_API_INVALID_QUERY_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATACLOUD_API_SERVER_BUSY_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATACLOUD_API_SERVER_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATACLOUD_API_TIMEOUT_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATACLOUD_API_UNAVAILABLE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATA_INTEGRATION_INPUT_ERROR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATA_INTEGRATION_NOT_FOUND,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATA_INTEGRATION_NO_ACCESS,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATA_INTEGRATION_PACKAGE_ERROR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATA_INTEGRATION_SERVER_ERROR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATA_INTEGRATION_VENDOR_SETUP_ERROR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DEPENDENCY_API_UNSUPPORTED_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DUPLICATE_ARGUMENT_VALUE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DUPLICATE_VALUE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EMAIL_BATCH_SIZE_LIMIT_EXCEEDED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EMAIL_TO_CASE_INVALID_ROUTING,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EMAIL_TO_CASE_LIMIT_EXCEEDED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EMAIL_TO_CASE_NOT_ENABLED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ENTITY_NOT_QUERYABLE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ENVIRONMENT_HUB_MEMBERSHIP_CONFLICT,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXCEEDED_ID_LIMIT,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXCEEDED_LEAD_CONVERT_LIMIT,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXCEEDED_MAX_FILTER_ENTITIES,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXCEEDED_MAX_SEMIJOIN_SUBSELECTS,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXCEEDED_MAX_SIZE_REQUEST,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXCEEDED_MAX_SOBJECTS,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXCEEDED_MAX_TYPES_LIMIT,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXCEEDED_QUOTA,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_OBJECT_AUTHENTICATION_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_OBJECT_CONNECTION_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_OBJECT_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_OBJECT_UNSUPPORTED_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_SERVICE_AUTHENTICATION_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_SERVICE_CONNECTION_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_SERVICE_DATA_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_SERVICE_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_SERVICE_INVALID_STATE_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_SERVICE_UNSUPPORTED_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FEDERATED_SEARCH_ERROR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FEED_NOT_ENABLED_FOR_OBJECT,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FUNCTIONALITY_NOT_ENABLED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FUNCTIONALITY_TEMPORARILY_UNAVAILABLE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        GMAIL_ROUTING_CREATION_NOT_ALLOWED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ID_REQUIRED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ILLEGAL_QUERY_PARAMETER_VALUE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INACTIVE_OWNER_OR_USER,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INACTIVE_PORTAL,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INDEX_NOT_FOUND,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INSERT_UPDATE_DELETE_NOT_ALLOWED_DURING_MAINTENANCE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INSTALL_KEY_INVALID,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INSTALL_KEY_REQUIRED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INSUFFICIENT_ACCESS,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INSUFFICIENT_ACCESS_APEX_METADATA_DEPLOY,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INTERNAL_CANVAS_ERROR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_ASSIGNMENT_RULE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_AUTH_HEADER,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_BATCH_REQUEST,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_BATCH_SIZE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_CLIENT,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_CROSS_REFERENCE_KEY,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_DATE_FORMAT,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_FIELD,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_FILTER_LANGUAGE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_FILTER_VALUE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_ID_FIELD,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_INPUT_COMBINATION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_LOCALE_LANGUAGE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_LOCATOR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_LOGIN,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_MULTIPART_REQUEST,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_NEW_PASSWORD,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_OLD_PASSWORD,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_OPERATION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_OPERATION_WITH_EXPIRED_PASSWORD,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_PACKAGE_VERSION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_PAGING_OPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_QUERY_FILTER_OPERATOR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_QUERY_KEY,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_QUERY_LOCATOR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_QUERY_SCOPE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_QUERY_VALUE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_REPLICATION_DATE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_SEARCH,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_SEARCH_SCOPE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_SESSION_ID,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_SOAP_HEADER,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_SORT_OPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_SSO_GATEWAY_URL,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_TYPE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_TYPE_FOR_OPERATION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        JIGSAW_ACTION_DISABLED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        JIGSAW_IMPORT_LIMIT_EXCEEDED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        JIGSAW_REQUEST_NOT_SUPPORTED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        JSON_PARSER_ERROR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_HAS_BEEN_DESTROYED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LICENSING_DATA_ERROR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LICENSING_UNKNOWN_ERROR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LIMIT_EXCEEDED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LOGIN_CHALLENGE_ISSUED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LOGIN_CHALLENGE_PENDING,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LOGIN_DURING_RESTRICTED_DOMAIN,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LOGIN_DURING_RESTRICTED_TIME,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LOGIN_MUST_USE_SECURITY_TOKEN,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MALFORMED_ID,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MALFORMED_QUERY,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MALFORMED_SEARCH,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MISMATCHING_VERSIONS,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MISSING_ARGUMENT,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MISSING_RECORD,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MODIFIED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MULTIPLE_RECORDS_FOUND,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MUTUAL_AUTHENTICATION_FAILED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOT_ACCEPTABLE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOT_MODIFIED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        NO_ACTIVE_DUPLICATE_RULE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        NO_RECIPIENTS,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        NO_SOFTPHONE_LAYOUT,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        NUMBER_OUTSIDE_VALID_RANGE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        OPERATION_TOO_LARGE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORDER_MANAGEMENT_ACTION_NOT_ALLOWED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORG_IN_MAINTENANCE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORG_IS_DOT_ORG,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORG_IS_SIGNING_UP,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORG_LOCKED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORG_NOT_OWNED_BY_INSTANCE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PASSWORD_LOCKOUT,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PORTAL_NO_ACCESS,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        POST_BODY_PARSE_ERROR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PRODUCT_NOT_FOUND,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        QAT_HETEROGENOUS_CONTEXT_IDS,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        QAT_INVALID_CONTEXT_ID,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        QAT_INVALID_QUICK_ACTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        QUERY_TIMEOUT,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        QUERY_TOO_COMPLICATED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        REALTIME_PROCESSING_TIME_EXCEEDED_LIMIT,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        RECORD_NOT_FOUND,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        REPORT_EXPORT_LIMIT_EXCEEDED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        REQUEST_LIMIT_EXCEEDED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        REQUEST_RUNNING_TOO_LONG,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVER_UNAVAILABLE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVICE_DESK_NOT_ENABLED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SOCIALCRM_FEEDSERVICE_API_CLIENT_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SOCIALCRM_FEEDSERVICE_API_SERVER_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SOCIALCRM_FEEDSERVICE_API_UNAVAILABLE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SPECIFICATION_GENERATION_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SSO_SERVICE_DOWN,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SST_ADMIN_FILE_DOWNLOAD_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        STATE_TRANSITION_NOT_ALLOWED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TOO_MANY_APEX_REQUESTS,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TOO_MANY_JOBS,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TOO_MANY_RECIPIENTS,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TOO_MANY_RECORDS,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TRIAL_EXPIRED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TXN_SECURITY_APEX_ERROR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TXN_SECURITY_END_A_SESSION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TXN_SECURITY_FAIL_CLOSE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TXN_SECURITY_METERING_ERROR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TXN_SECURITY_NO_ACCESS,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TXN_SECURITY_RUNTIME_ERROR,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TXN_SECURITY_TWO_FA_REQUIRED,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNABLE_TO_LOCK_ROW,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNKNOWN_ATTACHMENT_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNKNOWN_EXCEPTION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNKNOWN_ORG_SETTING,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNSUPPORTED_API_VERSION,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNSUPPORTED_ATTACHMENT_ENCODING,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNSUPPORTED_CLIENT,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNSUPPORTED_MEDIA_TYPE,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        WEBSTORE_NOT_FOUND,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        XML_PARSER_ERROR,
    }

}
