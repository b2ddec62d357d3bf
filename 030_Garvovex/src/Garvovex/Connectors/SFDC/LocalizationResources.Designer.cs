namespace Garvovex.Connectors.SFDC {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класса с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX, а затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LocalizationResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalizationResources() {
        }
        
        /// <summary>
        ///   Содержит кэшированный экземпляр ResourceManager, возвращенный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Garvovex.Connectors.SFDC.LocalizationResources", typeof(LocalizationResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string BatchErrorDescription {
            get {
                return ResourceManager.GetString("BatchErrorDescription", resourceCulture);
            }
        }
        
        internal static string BatchWithChunkingErrorDescription {
            get {
                return ResourceManager.GetString("BatchWithChunkingErrorDescription", resourceCulture);
            }
        }
        
        internal static string Connection_FailedGenericError {
            get {
                return ResourceManager.GetString("Connection_FailedGenericError", resourceCulture);
            }
        }
        
        internal static string Connection_ProxyResolutionFaild {
            get {
                return ResourceManager.GetString("Connection_ProxyResolutionFaild", resourceCulture);
            }
        }
        
        internal static string Connection_WrongUrl {
            get {
                return ResourceManager.GetString("Connection_WrongUrl", resourceCulture);
            }
        }
        
        internal static string ConnectionDialogViewModel_TestConnection_Successfully_connected_to_salesforce_com {
            get {
                return ResourceManager.GetString("ConnectionDialogViewModel_TestConnection_Successfully_connected_to_salesforce_com", resourceCulture);
            }
        }
        
        internal static string ConnectionDialogViewModel_TestConnection_Test_connection {
            get {
                return ResourceManager.GetString("ConnectionDialogViewModel_TestConnection_Test_connection", resourceCulture);
            }
        }
        
        internal static string ConnectionDialogViewModel_TestConnection_Unable_to_connect_to_Salesforce_com {
            get {
                return ResourceManager.GetString("ConnectionDialogViewModel_TestConnection_Unable_to_connect_to_Salesforce_com", resourceCulture);
            }
        }
        
        internal static string ConnectionDialogViewModel_this_Batch_size_must_be_between_1_and_2000__Default_value_is_500_ {
            get {
                return ResourceManager.GetString("ConnectionDialogViewModel_this_Batch_size_must_be_between_1_and_2000__Default_value_is_500_", resourceCulture);
            }
        }
        
        internal static string ConnectionDialogViewModel_this_Password_must_be_entered {
            get {
                return ResourceManager.GetString("ConnectionDialogViewModel_this_Password_must_be_entered", resourceCulture);
            }
        }
        
        internal static string ConnectionDialogViewModel_this_Security_token_must_be_entered {
            get {
                return ResourceManager.GetString("ConnectionDialogViewModel_this_Security_token_must_be_entered", resourceCulture);
            }
        }
        
        internal static string ConnectionDialogViewModel_this_User_name__login__must_be_entered {
            get {
                return ResourceManager.GetString("ConnectionDialogViewModel_this_User_name__login__must_be_entered", resourceCulture);
            }
        }
        
        internal static string CopyrightNotice {
            get {
                return ResourceManager.GetString("CopyrightNotice", resourceCulture);
            }
        }
        
        internal static string CustomSelectEditController_Validate_ {
            get {
                return ResourceManager.GetString("CustomSelectEditController_Validate_", resourceCulture);
            }
        }
        
        internal static string CustomSelectEditController_Validate_Credentials_are_missed {
            get {
                return ResourceManager.GetString("CustomSelectEditController_Validate_Credentials_are_missed", resourceCulture);
            }
        }
        
        internal static string CustomSelectEditController_Validate_Error {
            get {
                return ResourceManager.GetString("CustomSelectEditController_Validate_Error", resourceCulture);
            }
        }
        
        internal static string CustomSelectEditController_Validate_Separate {
            get {
                return ResourceManager.GetString("CustomSelectEditController_Validate_Separate", resourceCulture);
            }
        }
        
        internal static string CustomSelectEditController_Validate_SOQL_query_statement_has_been_validated_ {
            get {
                return ResourceManager.GetString("CustomSelectEditController_Validate_SOQL_query_statement_has_been_validated_", resourceCulture);
            }
        }
        
        internal static string CustomSelectEditController_Validate_Success {
            get {
                return ResourceManager.GetString("CustomSelectEditController_Validate_Success", resourceCulture);
            }
        }
        
        internal static string parameter_can_not_be_empty {
            get {
                return ResourceManager.GetString("parameter_can_not_be_empty", resourceCulture);
            }
        }
        
        internal static string parameter_must_be_in_range {
            get {
                return ResourceManager.GetString("parameter_must_be_in_range", resourceCulture);
            }
        }
        
        internal static string PKChunkingIncompatibleQuery {
            get {
                return ResourceManager.GetString("PKChunkingIncompatibleQuery", resourceCulture);
            }
        }
        
        internal static string ProxySettings_Validate_Proxy_port_is_not_valid {
            get {
                return ResourceManager.GetString("ProxySettings_Validate_Proxy_port_is_not_valid", resourceCulture);
            }
        }
        
        internal static string ProxySettings_Validate_Proxy_port_should_be_specified_ {
            get {
                return ResourceManager.GetString("ProxySettings_Validate_Proxy_port_should_be_specified_", resourceCulture);
            }
        }
        
        internal static string ProxySettings_Validate_Proxy_port_should_be_specified_WithHost {
            get {
                return ResourceManager.GetString("ProxySettings_Validate_Proxy_port_should_be_specified_WithHost", resourceCulture);
            }
        }
        
        internal static string ProxySOAPOnly {
            get {
                return ResourceManager.GetString("ProxySOAPOnly", resourceCulture);
            }
        }
        
        internal static string Query_syntax_error {
            get {
                return ResourceManager.GetString("Query_syntax_error", resourceCulture);
            }
        }
        
        internal static string SFDCConnectionProperties_DecodePasswords {
            get {
                return ResourceManager.GetString("SFDCConnectionProperties_DecodePasswords", resourceCulture);
            }
        }
        
        internal static string SFDCConnectorDataReader_GetBulkAPIData_Finished___ {
            get {
                return ResourceManager.GetString("SFDCConnectorDataReader_GetBulkAPIData_Finished___", resourceCulture);
            }
        }
        
        internal static string SFDCConnectorDataReader_GetBulkAPIData_Query_Results_Downloaded___ {
            get {
                return ResourceManager.GetString("SFDCConnectorDataReader_GetBulkAPIData_Query_Results_Downloaded___", resourceCulture);
            }
        }
        
        internal static string SFDCConnectorDataReader_GetSoapapiData_Started_Loading___ {
            get {
                return ResourceManager.GetString("SFDCConnectorDataReader_GetSoapapiData_Started_Loading___", resourceCulture);
            }
        }
        
        internal static string SFDCConnectorDataReader_GetSoapapiData_Successful_fetch_of__0__rows____1__seconds__ {
            get {
                return ResourceManager.GetString("SFDCConnectorDataReader_GetSoapapiData_Successful_fetch_of__0__rows____1__seconds__", resourceCulture);
            }
        }
        
        internal static string SFDCConnectorDataReader_GetSoapapiData_Using_SOAP_API {
            get {
                return ResourceManager.GetString("SFDCConnectorDataReader_GetSoapapiData_Using_SOAP_API", resourceCulture);
            }
        }
        
        internal static string SFDCConnectorDataReader_PreviewData_Error_previewing_data_ {
            get {
                return ResourceManager.GetString("SFDCConnectorDataReader_PreviewData_Error_previewing_data_", resourceCulture);
            }
        }
        
        internal static string SFDCConnectorDataReader_Read_Error_processing_data_ {
            get {
                return ResourceManager.GetString("SFDCConnectorDataReader_Read_Error_processing_data_", resourceCulture);
            }
        }
        
        internal static string SFDCConnectorDataReader_Read_Error_reading_data {
            get {
                return ResourceManager.GetString("SFDCConnectorDataReader_Read_Error_reading_data", resourceCulture);
            }
        }
        
        internal static string SFDCConnectorDataReader_ReadData_You_are_trying_to_load_base64_type_fields___0___of_the___1___object__Base64_fields_can_not_be_loaded_in_the_BULK_mode_ {
            get {
                return ResourceManager.GetString("SFDCConnectorDataReader_ReadData_You_are_trying_to_load_base64_type_fields___0___of_the___1___object__Base64_fields_can_not_be_loaded_in_the_BULK_mode_", resourceCulture);
            }
        }
        
        internal static string SfdcHelper_GetProxy_Incorrect_proxy_adress {
            get {
                return ResourceManager.GetString("SfdcHelper_GetProxy_Incorrect_proxy_adress", resourceCulture);
            }
        }
        
        internal static string SfdcQueryBuilderService_BuildWithLoad_Query_contains_relations__but__Plain_queries_only__option_is_set {
            get {
                return ResourceManager.GetString("SfdcQueryBuilderService_BuildWithLoad_Query_contains_relations__but__Plain_queries_only__option_is_set", resourceCulture);
            }
        }
        
        internal static string SfdcQueryBuilderService_LoadGeneration_Validation_Error {
            get {
                return ResourceManager.GetString("SfdcQueryBuilderService_LoadGeneration_Validation_Error", resourceCulture);
            }
        }
        
        internal static string SfdcQueryParser_Parse_Aggregate_functions_are_not_supported_by_the_connector_ {
            get {
                return ResourceManager.GetString("SfdcQueryParser_Parse_Aggregate_functions_are_not_supported_by_the_connector_", resourceCulture);
            }
        }
        
        internal static string SfdcQueryParser_Parse_Relationship_queries_with_polymorphic_key_is_not_supported {
            get {
                return ResourceManager.GetString("SfdcQueryParser_Parse_Relationship_queries_with_polymorphic_key_is_not_supported", resourceCulture);
            }
        }
        
        internal static string SfdcQueryParserService_Parse_Unable_to_get_column_information_of_the_fields_that_are_used_in_the_query {
            get {
                return ResourceManager.GetString("SfdcQueryParserService_Parse_Unable_to_get_column_information_of_the_fields_that_are_used_" +
                        "in_the_query", resourceCulture);
            }
        }
        
        internal static string SFDCServer_CreateSelectStatement_Can_not_connect_to_the_server {
            get {
                return ResourceManager.GetString("SFDCServer_CreateSelectStatement_Can_not_connect_to_the_server", resourceCulture);
            }
        }
        
        internal static string SFDCServer_CreateSelectStatement_Connection_error {
            get {
                return ResourceManager.GetString("SFDCServer_CreateSelectStatement_Connection_error", resourceCulture);
            }
        }
        
        internal static string SFDCServer_CreateSelectStatement_Validation {
            get {
                return ResourceManager.GetString("SFDCServer_CreateSelectStatement_Validation", resourceCulture);
            }
        }
        
        internal static string String {
            get {
                return ResourceManager.GetString("String", resourceCulture);
            }
        }
        
        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        internal static string Missing_User_Credentials {
            get {
                return ResourceManager.GetString("Missing_User_Credentials", resourceCulture);
            }
        }
        
        internal static string String2 {
            get {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }
        
        internal static string String3 {
            get {
                return ResourceManager.GetString("String3", resourceCulture);
            }
        }
        
        internal static string String4 {
            get {
                return ResourceManager.GetString("String4", resourceCulture);
            }
        }
        
        internal static string String5 {
            get {
                return ResourceManager.GetString("String5", resourceCulture);
            }
        }
        
        internal static string String6 {
            get {
                return ResourceManager.GetString("String6", resourceCulture);
            }
        }
        
        internal static string String7 {
            get {
                return ResourceManager.GetString("String7", resourceCulture);
            }
        }
        
        internal static string String8 {
            get {
                return ResourceManager.GetString("String8", resourceCulture);
            }
        }
        
        internal static string String9 {
            get {
                return ResourceManager.GetString("String9", resourceCulture);
            }
        }
        
        internal static string Utilities_DataRecordFromParcerResult_Field__0__not_found_in_the_object__1_ {
            get {
                return ResourceManager.GetString("Utilities_DataRecordFromParcerResult_Field__0__not_found_in_the_object__1_", resourceCulture);
            }
        }
        
        internal static string Utilities_DataRecordFromParcerResult_Unknown_object_in_relation {
            get {
                return ResourceManager.GetString("Utilities_DataRecordFromParcerResult_Unknown_object_in_relation", resourceCulture);
            }
        }
    }
}
