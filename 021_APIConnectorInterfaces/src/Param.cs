/*
 * Builds a URL query string from key-value pairs. Each Param holds key=value text, URL-encoded by
 * default, and Get joins the valid ones with & after a leading ?. Example: Get(new Param("q",
 * "x"), new Param("skip", ""), new Param("page", 2)) gives ?q=x&page=2, because the empty value
 * makes its Param invalid.
 */
using System.Text;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using static APIConnectorInterfaces.Helpers;

namespace APIConnectorInterfaces
{
    public class Param
    {
        private readonly string _param;

        public static string Get(params Param[] parameters)
        {
            var s = new StringBuilder();
            foreach (var param in parameters)
            {
                if (param.IsValid)
                {
                    if (s.Length > 0)
                    {
                        s.Append("&");
                    }
                    s.Append(param);
                }
            }
            // With no valid pairs, the result is an empty string rather than a lone ?.
            if (s.Length > 0)
            {
                s.Insert(0, "?");
            }

            return s.ToString();
        }

        private bool IsValid => !string.IsNullOrEmpty(_param);

        public Param(string paramKey, string paramValue, bool autoUrlEncode = true)
        {
            _param = string.IsNullOrEmpty(paramValue)
                            ? string.Empty
                            : (autoUrlEncode ? Web.UrlEncode(paramKey) : paramKey) + "=" + (autoUrlEncode ? Web.UrlEncode(paramValue) : paramValue);
        }

        /// <summary>
        /// Integers are formatted with ToString and not encoded. Zero gives "0", which is
        /// non-empty, so the pair is kept.
        /// </summary>
        public Param(string paramKey, int paramValue) : this(paramKey, paramValue.ToString(), autoUrlEncode: false)
        {
        }

        public override string ToString()
        {
            return _param;
        }
    }
}
