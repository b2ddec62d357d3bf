/*
 * A JsonParam variant that writes the value's ToString text without quoting or escaping, so the
 * value must already be valid JSON text. Example: key filter with value {"a":1} gives
 * "filter":{"a":1}.
 */
namespace APIConnectorInterfaces
{
    public class UnescapedJsonParam : JsonParam
    {
        public UnescapedJsonParam(string paramKey, object paramValue) : base(paramKey, paramValue)
        {
        }

        /// <summary>
        /// The base constructor calls Parse virtually, so this override produces _param for
        /// instances of this class.
        /// </summary>
        protected override string Parse(string paramKey, object paramValue)
        {
            if (paramValue == null || string.IsNullOrEmpty(paramValue.ToString()))
            {
                return string.Empty;
            }

            return $"\"{paramKey}\":{paramValue}";
        }
    }
}
