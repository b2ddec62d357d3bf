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
                // String values are quoted, with any quote, backslash or control character escaped.
                return $"\"{paramKey}\":{Newtonsoft.Json.JsonConvert.ToString((string)paramValue)}";
            }

            // Other types are written as JSON values. For example, true gives true and 1.5 gives 1.5 in any culture.
            return $"\"{paramKey}\":{Newtonsoft.Json.JsonConvert.SerializeObject(paramValue)}";
        }

        public override string ToString()
        {
            return _param;
        }
    }
}
