/*
 * Defines the column layout shared by production log entries and the text helpers that feed it.
 * The protected constructor fills every named column with the given value or a fixed fallback, so
 * no column is left unset. The static helpers format error text, resolve enum descriptions, build
 * the Description column and read the origin from call security data. The header-name constants
 * are the AdditionalInfo keys shared with LogMaster and RESTLogEngine.
 */
namespace SelneTro.Common.Logging
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using static SelneTro.Common.Communication.REST.Server.CallContext;

    public class ProductionLogData : LogData
    {
        public const string NOT_AVAILABLE = "Not available";

        public const string DESCRIPTION_TEMPLATE = "Command={0};Result={1};ResultText={2}";

        public const string ERROR_MESSAGE_TEMPLATE = "Error: {0}";

        public const string ERROR_PARAMETER_MESSAGE_TEMPLATE = "{0} Parameters: {1}";

        public const string HEADER_ADDITIONAL_FIELDS_SUCCESS_MESSAGE = "X-Garvovex-SuccessInfo";

        public const string HEADER_ADDITIONAL_FIELDS_OBJECT_NAME = "X-Garvovex-ObjectName";

        public const string HEADER_ADDITIONAL_FIELDS_OBJECT_ID = "X-Garvovex-ObjectId";

        protected const string CLIENT_HOST_NAME = "ClientHostAddress";

        protected const string SECURITY_CLASS = "SecurityClass";

        protected const string USER_DIRECTORY = "UserDirectory";

        protected const string USER_ID = "UserId";

        protected const string PROXY_PACKAGE_ID = "ProxyPackageId";

        protected const string REQUEST_SEQUENCE_ID = "RequestSequenceId";

        protected const string OBJECTID = "ObjectId";

        protected const string OBJECTNAME = "ObjectName";

        protected const string SERVICE = "Service";

        protected const string CONTEXT = "Context";

        protected const string USER_COMMAND = "Command";

        protected const string RESULT = "Result";

        protected const string DESCRIPTION = "Description";

        protected const string ORIGIN = "Origin";

        /// <summary>
        /// A null or empty string falls back to Not available for text columns and "0" for id
        /// columns; context is lower-cased invariantly, and proxySessionId goes only to the base
        /// constructor. Example: a use case described as D, signature "x" and code 404 give Command
        /// "D:x" and Result "404".
        /// </summary>
        protected ProductionLogData(
            string userDirectory,
            string userId,
            string origin,
            string proxySessionId,
            string proxyPackageId,
            string requestSequenceId,
            string objectId,
            string objectName,
            string commandSignature,
            GarvovexService service,
            string context,
            UseCase useCase,
            int resultCode,
            string resultText,
            string[] additionalColumns,
            string[] additionalColumnsBefore)
            : base(proxySessionId, additionalColumns, additionalColumnsBefore)
        {
            this[USER_DIRECTORY] = !string.IsNullOrEmpty(userDirectory) ? userDirectory : NOT_AVAILABLE;
            this[USER_ID] = !string.IsNullOrEmpty(userId) ? userId : NOT_AVAILABLE;
            this[ORIGIN] = !string.IsNullOrEmpty(origin) ? origin : NOT_AVAILABLE;
            this[PROXY_PACKAGE_ID] = !string.IsNullOrEmpty(proxyPackageId) ? proxyPackageId : "0";
            this[DESCRIPTION] = GenerateDescription(useCase, resultCode, resultText);
            this[REQUEST_SEQUENCE_ID] = !string.IsNullOrEmpty(requestSequenceId) ? requestSequenceId : "0";
            this[OBJECTID] = !string.IsNullOrEmpty(objectId) ? objectId : "0";
            this[OBJECTNAME] = !string.IsNullOrEmpty(objectName) ? objectName : NOT_AVAILABLE;
            this[SERVICE] = GetDescription(service);
            this[CONTEXT] = !string.IsNullOrEmpty(context) ? context.ToLowerInvariant() : NOT_AVAILABLE;

            if (!string.IsNullOrEmpty(commandSignature))
            {
                this[USER_COMMAND] = GetDescription(useCase) + ":" + commandSignature;
            }
            else
            {
                this[USER_COMMAND] = GetDescription(useCase);
            }

            this[RESULT] = resultCode.ToString(CultureInfo.InvariantCulture);
        }

        public ProductionLogData(string proxySessionId, string[] additionalColumns, string[] additionalColumnsBefore)
            : base(proxySessionId, additionalColumns, additionalColumnsBefore)
        {
        }

        public static string GenerateErrorMessage(string message)
        {
            return string.Format(CultureInfo.InvariantCulture, ERROR_MESSAGE_TEMPLATE, message);
        }

        public static string GenerateParameterErrorMessage(string message, string parameters)
        {
            return string.Format(CultureInfo.InvariantCulture, ERROR_PARAMETER_MESSAGE_TEMPLATE, message, parameters);
        }

        /// <summary>
        /// Reads the DescriptionAttribute of the enum member named by the value; a value with no
        /// matching field, or a field without the attribute, returns defDesc.
        /// </summary>
        public static string GetDescription(object enumValue, string defDesc = "Undefined")
        {
            FieldInfo fi = enumValue.GetType().GetField(enumValue.ToString());
            if (null != fi)
            {
                var attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), true);
                if ((attributes != null) && (attributes.Length > 0))
                {
                    return attributes[0].Description;
                }
            }

            return defDesc;
        }

        /// <summary>
        /// Removes newline, tab and carriage-return characters. A negative code, or a positive one
        /// outside 200 to 226, counts as an error and gets "Error: " prepended unless the text
        /// already starts with it in any case. Example: (useCase, 404, "Not\nFound") gives
        /// "Command=&lt;description&gt;;Result=404;ResultText=Error: NotFound", while 0 or 201 keep
        /// the text.
        /// </summary>
        public static string GenerateDescription(UseCase useCase, int resultCode, string resultText)
        {
            StringBuilder sb = new StringBuilder(resultText);
            sb.Replace("\n", string.Empty).Replace("\t", string.Empty).Replace("\r", string.Empty);
            var resultTextStr = sb.ToString();
            if (resultCode < 0 || (resultCode > 0 && (resultCode < 200 || resultCode > 226)))
            {
                if (!resultTextStr.StartsWith("Error:", StringComparison.OrdinalIgnoreCase))
                {
                    resultTextStr = GenerateErrorMessage(resultTextStr);
                }
            }

            return string.Format(CultureInfo.InvariantCulture, DESCRIPTION_TEMPLATE, GetDescription(useCase), resultCode, resultTextStr);
        }

        /// <summary>
        /// Returns the first value stored under the Context key of the security data; any
        /// exception, such as a missing key or an empty sequence, yields Not available.
        /// </summary>
        public static string GetOrigin(CallContextSecurity security)
        {
            try
            {
                return security[ProductionLogData.CONTEXT].First().ToString();
            }
            catch
            {
                return NOT_AVAILABLE;
            }
        }
    }
}
