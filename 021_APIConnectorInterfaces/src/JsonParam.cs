namespace APIConnectorInterfaces
{
    public class JsonParam : IJsonParam
    {
        private readonly string _param;

        public bool IsValid => !string.IsNullOrEmpty(_param);

        public JsonParam(string paramKey, object paramValue)
        {
            _param = Parse(paramKey, paramValue);
        }

        protected virtual string Parse(string paramKey, object paramValue)
        {
            // Null or empty values make the parameter invalid, so they are left out of the object.
            if (paramValue == null || string.IsNullOrEmpty(paramValue.ToString()))
            {
                return string.Empty;
            }

            if (paramValue is string)
            {
                // String values are quoted, with any quote or backslash escaped.
                return $"\"{paramKey}\":\"{((string)paramValue).Replace("\\", "\\\\").Replace("\"", "\\\"")}\"";
            }

            // Other types use ToString as they are. For example, true gives "True".
            return $"\"{paramKey}\":{paramValue}";
        }

        public override string ToString()
        {
            return _param;
        }
    }
}
