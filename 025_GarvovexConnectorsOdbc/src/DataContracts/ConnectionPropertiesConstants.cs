namespace Garvovex.Connectors.Odbc.DataContracts
{
    /// <summary>
    /// Names of connection properties, driver names and environment variables, shared as string
    /// keys. Their exact spelling and case are what lookups compare against.
    /// </summary>
    public class ConnectionPropertiesConstants
    {
        //Driver and DSN driver names are now handeled as well.
        public const string Driver = "driver";
        public const string Dsn = "DSN";

        //Customer can specify this propery with the Data Connection to enable Non-SELECT queries.
        // Currently the QVExplorer UI uses this to enable the Stored Procedure functionality.
        public const string AllowNonSelectQueries = "allowNonSelectQueries";

        //The following property names may be set in QMC or explicitly in the connection string. This list is mainly for default and default fallback values.
        // The first element in each value array corresponds to the driver abreviated name as per `driver` in ConnectorInfo.xml folder
        public const string Uid = "uid";
        public const string Pwd = "pwd";
        public const string Password = "password";
        public const string Port = "port";
        //Workaround as the Teradata ODBC driver can't use any combination of database, Database or username to select a database, only db will work.
        // To fix it, regex (to exchange these parameters with the one the driver recognises) was added to the QueryUtils class, but it now uses a 
        // different column name (to avoid aliasing issues), 'dbnameODBC'.
        // NOTE: Impala, Hive, Snowflake, QvOdbc and Redshift use database, everything else should use db as the column name, but it uses 'database', we keep it this way to
        // avoid breaking any existing apps, but store a re-name to dbnameODBC.
        public const string Database = "database";
        /// <summary>
        /// Upper-case variant kept separately, because lookups distinguish case.
        /// </summary>
        public const string DatabaseC = "Database";
        public const string UseSystemTrustStore = "UseSystemTrustStore";
        //Apache Spark specific fields
        public const string Advanced = "advanced";
        public const string ArraySize = "ArraySize";
        public const string MaxVarcharSize = "MaxVarcharSize";
        public const string QueryTimeout = "QueryTimeout";
        public const string Db = "db";
        public const string AuthMech = "AuthMech";
        public const string AuthenticationType = "AuthenticationType";
        public const string Ssl = "SSL";
        public const string TrustedCerts = "TrustedCerts";
        public const string CheckCertRevocation = "CheckCertRevocation";
        public const string AllowSelfSignedServerCert = "AllowSelfSignedServerCert";
        public const string Host = "host";
        public const string SslMode = "SSLMode";
        public const string SslCertPath = "SSLCertPath";
        public const string Fetch = "Fetch";

        public const string EnableQuotedIdentifiers = "EnableQuotedIdentifiers";
        public const string Catalog = "Catalog";
        
        //Azure Sql and Azure synapse.
        public const string AllowHostNameCnMismatch = "AllowHostNameCNMismatch";
        public const string DelegationUid = "delegationUid";
        public const string DelegationUidSr = "delegationUidSr";
        public const string DelegationPwd = "delegationPwd";

        public const string SSOUserNameFormat = "SSOUserNameFormat";
        public const string SSOCasing = "SSOCasing";

        //Azure Sql Specific
        public const string Owner = "owner";
        public const string Server = "server";

        //Snowflake Connector specific properties
        public const string Schema = "schema";
        //Snowflake OAuth
        public const string OAuthServerAuthUrl = "OAuthServerAuthUrl";
        public const string OAuthServerTokenUrl = "OAuthServerTokenUrl";
        public const string OAuthClientId = "OAuthClientId";
        public const string OAuthClientSecret = "OAuthClientSecret";
        public const string OAuthScope = "OAuthScope";
        public const string OAuthAccessToken = "OAuthAccessToken";
        public const string SeparateCredentials = "separateCredentials";
        //Google BigQuery Connector specific propery names
        public const string GbqDriver = "gbq";
        /// <summary>
        /// Names of the OAuth client and token properties passed to the BigQuery driver.
        /// </summary>
        public const string ClientId = "ClientId";
        public const string ClientSecret = "ClientSecret";
        public const string RefreshToken = "RefreshToken";
        public const string EncryptedRefreshToken = "encrypted_refresh_token";
        //Some Connectors (ex. Hive, GBQ) support multiple authentication mechanisms which are controlled via an integer property called "authMechanism"
        public const string OAuthMechanism = "OAuthMechanism";
        public const string KeyFilePath = "KeyFilePath";
        public const string P12CustomPwd = "P12CustomPwd";
        public const string SqlDialect = "SQLDialect";//Google BigQuery specific property with no equivalent elsewhere
        public const string LargeResultsDataSetId = "LargeResultsDataSetId";
        public const string LargeResultsTempTableExpirationTime = "LargeResultsTempTableExpirationTime";
        public const string RowsFetchedPerBlock = "RowsFetchedPerBlock";
        public const string DefaultStringColumnLength = "DefaultStringColumnLength";
        public const string AllowLargeResults = "AllowLargeResults";
        public const string UseDefaultLargeResultsDataset = "UseDefaultLargeResultsDataset";
        //Google BigQuery Connector specific proxy setting property names
        public const string GbqUseProxy = "UseProxy";
        public const string GbqProxyHost = "ProxyHost";
        public const string GbqProxyPort = "ProxyPort";
        public const string GbqProxyPwd = "ProxyPwd";
        public const string GbqProxyUid = "ProxyUid";
        //Google BigQuery fast fetch related settings
        public const string GbqHTAPIMinActivationRatio = "HTAPI_MinActivationRatio";
        public const string GbqHTAPIMinResultsSize = "HTAPI_MinResultsSize";
        public const string GbqEnableHTAPI = "EnableHTAPI";
        //Google BigQuery retry and time out related settings
        public const string GbqRetryTimeout = "Timeout";
        /// <summary>
        /// Lower-case action names used during BigQuery sign-in and setup.
        /// </summary>
        public const string SignIn = "signin";
        public const string GetRefreshToken = "getrefreshtoken";
        public const string Databases = "databases";
        public const string ConfirmationCode = "confirmationCode";
        public const string ValidateKeyFile = "validatekeyfile";
        public const string Email = "Email";

        //MongoDB Driver property names
        public const string MongoDriver = "mongo";
        public const string AuthMechanism = "authMechanism";
        public const string AuthSource = "authSource";
        public const string SamplingLimit = "SamplingLimit";
        public const string SamplingStepSize = "SamplingStepSize";
        public const string SslCAFile = "sslCAFile";
        public const string SslCADirectory = "sslCADir";
        public const string SslAllowInvalidCertificates = "sslAllowInvalidCertificates";
        public const string SslMutualPemFile = "sslPEMKeyFile";
        public const string SslMutualPemPassword = "sslPEMKeyPwd";

        //MS Sql Server Driver property names
        public const string MsSqlDriver = "mssql";
        public const string Encrypt = "Encrypt";
        public const string CaCertificate = "CACertificate";
        public const string TrustServerCertificate = "TrustServerCertificate";
        public const string MinTls = "Min_TLS";
        public const string TrustedConnection = "Trusted_Connection";
        public const string UseNtlm = "Use_NTLM";
        public const string IntegratedSecurity = "Integrated Security";
        public const string ServerSpn = "ServerSPN";
        public const string ReturnSpecificTypeAsOdbcType = "ReturnSpecificTypeAsOdbcType";

        //Redshift driver specific peroperty names
        public const string RedshiftDriver = "redshift";
        public const string ProxyHost = "ProxyHost";
        public const string ProxyPort = "ProxyPort";
        public const string ProxyUid = "ProxyUid";
        public const string ProxyPwd = "ProxyPwd";
        public const string Https_Proxy_Host = "Https_Proxy_Host";
        public const string Https_Proxy_Port = "Https_Proxy_Port";
        public const string Https_Proxy_Username = "Https_Proxy_Username";
        public const string Https_Proxy_Password = "Https_Proxy_Password";
        //These two let us disable streaming to take advantage of multiple statements
        public const string QueryProcessingModes = "QueryProcessingModes";
        public const string SingleRowMode = "SingleRowMode";//to disable streaming likely needed for multiple 
        public const string UseMultipleStatements = "UseMultipleStatements";//to use multiple statements
                                                                            //Allows the Redshift driver to scroll forwards & backwards in the result set
        public const string UseDeclareFetch = "UseDeclareFetch";
        //To disable streaming
        public const string RetrieveEntireResultIntoMemory = "RetrieveEntireResultIntoMemory";//to disable streaming
                                                                                                   //Amazon Redshift Cluster Properties
        public const string AuthType = "AuthType";

        //Amazon Redshift AuthType property values
        public const string IAM = "IAM";
        public const string StaticAuthType = "Static";
        public const string StandardAuthType = "Standard";
        public const string ClusterID = "ClusterID";
        public const string Region = "Region";
        public const string DbUser = "DbUser";
        public const string AutoCreate = "AutoCreate";
        public const string DbGroups = "DbGroups";
        public const string ForceLowercase = "ForceLowercase";
        public const string AccessKeyID = "AccessKeyID";
        public const string SecretAccessKey = "SecretAccessKey";
        public const string SessionToken = "SessionToken";

        public const string CaFile = "CaFile";

        //Hive Connector
        public const string ApacheHiveDriver = "apache-hive";
        public const string HiveServerType = "HiveServerType";
        public const string ServiceDiscoveryMode = "ServiceDiscoveryMode";
        public const string CaIssuedCertNamesMismatch = "CAIssuedCertNamesMismatch";
        /// <summary>
        /// The value is spelled "Enalbe", so lookups must use this exact string rather than the
        /// constant's name.
        /// </summary>
        public const string EnableUniqueColumnName = "EnalbeUniqueColumnName";

        //Apache Phoenix Specific Connectors
        public const string ApachePhoenixDriver = "apache-phoenix";
        public const string HttpPath = "HTTPPath";

        //Cloudera Impala Specific Parameters
        public const string ImpalaDriver = "impala";
        public const string ServicePrincipalCanonicalization = "ServicePrincipalCanonicalization";
        public const string TSaslTransportBufSize = "TSaslTransportBufSize";
        public const string UseSasl = "UseSASL";

        //MySql Connector
        public const string MySqlDriver = "mysql";
        public const string UseTrustStore = "UseTrustStore";
        public const string Sslca = "SSLCA";

        //Oracle Connector
        public const string OracleDriver = "oracle";
        public const string ServiceName = "servicename";
        public const string UseTns = "USETNS";
        public const string Tns = "TNS";
        public const string EnableNcharSupport = "EnableNcharSupport";
        public const string Memlim = "MEMLIM";

        //PostgreSQL Connector
        public const string PostgresDriver = "postgres";
        public const string ByteaAsLongVarBinary = "ByteaAsLongVarBinary";
        public const string TextAsLongVarchar = "TextAsLongVarchar";
        public const string UseUnicode = "UseUnicode";
        /// <summary>
        /// The value keeps its old misspelling, so existing connection strings still match.
        /// </summary>
        public const string FetchTswtzAsTimestamp = "FetchTSWTZasTimestamp";//legacy misspelling
        public const string EnableTableTypes = "EnableTableTypes";//whether to list tables of *all* types or only regular tables
                                                                   //PostgreSQL Datatypes
        public const string MoneyAsDecimal = "MoneyAsDecimal";

        //Teradata Connector
        public const string TeradataDriver = "teradata";
        public const string DbcName = "DBCName";
        public const string Charset = "charset";
        public const string Use32BitMaxClobOctetSize = "Use32bitMaxClobOctetSize";
        public const string UseIntegratedSecurity = "UseIntegratedSecurity";
        public const string MechanismName = "MechanismName";
        public const string KRB5 = "KRB5";

        //Presto Driver
        public const string PrestoDriver = "presto";
        public const string PwdC = "PWD";
        public const string AllowMetadataFromMultipleCatalogs = "AllowMetadataFromMultipleCatalogs";
        public const string AutoIpd = "AutoIPD";


        //Snowflake Connector
        public const string SnowflakeDriver = "snowflake";
        public const string Warehouse = "warehouse";
        public const string Role = "role";
        public const string Tracing = "tracing";
        public const string Authenticator = "authenticator";
        public const string Token = "token";
        public const string OAuth = "oauth";
        public const string Snowflake = "snowflake";
        public const string SnowflakeC = "Snowflake";
        public const string Application = "Application";
        public const string PrivateKeyFile = "PRIV_KEY_FILE";
        public const string PrivateKeyFilePassword = "PRIV_KEY_FILE_PWD";
        public const string KeyPairAuth = "snowflake_jwt";

        /// <summary>
        /// Drill Connector
        /// </summary>
        public const string DrillDriver = "drill";
        public const string DrillConnectionType = "ConnectionType";//AttributeDescription(2)
        public const string DrillZKQuorum = "ZKQuorum";//AttributeDescription(4)
        public const string DrillZKClusterID = "ZKClusterID";//AttributeDescription(5)
        public const string DrillDisableHostVerification = "DisableHostVerification";//AttributeDescription(6)
        public const string DrillDisableCertificateVerification = "DisableCertificateVerification";//AttributeDescription(7)
        public const string DrillPlainAuthentication = "Plain";// AttributeDescription(10) to condition on Drill Connection Type on UI

        /// <summary>
        /// Apache Spark 
        /// </summary>
        public const string ApacheSparkDriver = "apache-spark";
        public const string SchemaU = "Schema";// AttributeDescription(2)
        public const string SparkServerType = "SparkServerType";//AttributeDescription(3)
        /// <summary>
        /// Same value as CaIssuedCertNamesMismatch under Hive; Spark keeps its own constant.
        /// </summary>
        public const string CAIssuedCertNamesMismatch = "CAIssuedCertNamesMismatch";//AttributeDescription(5)
        /// <summary>
        /// Same value as HttpPath under Phoenix; Spark keeps its own constant.
        /// </summary>
        public const string HTTPPath = "HTTPPath";//AttributeDescription(6)
        public const string ThriftTransport = "ThriftTransport";//AttributeDescription(7)
        public const string UserAgentEntry = "UserAgentEntry";//AttributeDescription(8)


        /// <summary>
        /// Native Hive
        /// </summary>
        public const string HiveDriver = "hive";


        public const string AzureSqlDriver = "azure_sql";

        public const string AzureSynapseDriver = "azure-synapse";

        //Databricks
        public const string DatabricksDriver = "databricks";
        public const string DatabricksC = "Databricks";
        public const string TenantId = "TenantId";

        //Athena connector
        public const string AthenaDriver = "athena";

        // Athena Specific
        public const string AwsRegion = "AwsRegion";
        public const string S3OutputLocation = "S3OutputLocation";

        // IAM Properties
        public const string IamCredentials = "IAM\u00A0Credentials";
        public const string RowsToFetchPerBlock = "RowsToFetchPerBlock";

        /// <summary>
        /// Short names for the product environments.
        /// </summary>
        public const string Enterprise = "QSEfW";
        public const string Desktop = "QSD";

        // Old legacy QV product still in use by install scripts
        public const string Qlikview = "Qlikview";

        //QCS Environment
        public const string QCS = "QCS";

        public const string QSEoK = "QSEoK";


        //Environment Varibles
        public const string QS_ENVIRONMENT = "QS_ENVIRONMENT";
        //Bulk reader Environment Variables
        public const string BULK_FETCH_SIZE_VARIABLE = "BULK_FETCH_SIZE";
        public const string BULK_FETCH_COLUMN_MODE_VARIABLE = "BULK_FETCH_COLUMN_MODE";
        public const string ROW_BATCH_SIZE_VARIABLE = "ROW_BATCH_SIZE";
        public const string FORCE_BULK_READER_VARIABLE = "FORCE_BULK_READER";
        /// <summary>
        /// When set true, this variable disables the bulk reader even if FORCE_BULK_READER or
        /// useBulkReader is also set.
        /// </summary>
        public const string DISABLE_BULK_READER_VARIABLE = "DISABLE_BULK_READER";

        //Bulk Reader Connection Props
        public const string UseBulkReader = "useBulkReader";
        public const string BulkFetchSize = "bulkFetchSize";
        public const string RowBatchSize = "rowBatchSize";
        public const string BulkFetchColumnMode = "bulkFetchColumnMode";
        public const string MaxStringLength = "maxStringLength";
        public const string MaxTotalBufferSize = "maxTotalBufferSize";
        public const string MaxFieldBufferSize = "maxFieldBufferSize";

    }
}
