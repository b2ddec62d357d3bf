using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Collections.Specialized;
using System.Text;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;

namespace APIConnectorInterfaces {
	/// <summary>
	/// Struct for managing the creation of a structured load statement as well as converting that url to a string.
	/// </summary>
	public class StructuredLoadUrl {
		public string Hostname;
		public bool IsSecure;
		public int? Port;
		public string Format;
		public string ConnectorID;
		public string TableName;
		public bool IncludeAppId;
		public bool IsRaw;
		public string LoadAccessToken;
		private readonly IList<Param> _params = new List<Param>();

		/// <summary>
		/// The constructor is private so instances come only from Create, which fills every field
		/// in one place.
		/// </summary>
		private StructuredLoadUrl() {}

		/// <summary>
		/// Gets all the parameters that are added.
		/// </summary>
		public IEnumerable<Param> Params { get { return _params; } }

		/// <summary>
		/// Adds a new parameter and value to be added to the url.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value"></param>
		public void AddParam(string name, string value) {
			// Ensure we are not adding a restricted parameter
			if(CONSTS.RESERVED_PARAMETER_NAMES.Contains(name)) {
				// Reserved names are matched exactly as given here, with no case folding.
				throw new QwcException("You should not add a reserved parameter name to this collection (" + name + ").");
			}

			_params.Add(new Param(name, value));
		}

		/// <summary>
		/// Returns the string ":port" if we need to include the port above the default for the request type. port 80 IsSecure = false otherwise 443, else port number.
		/// </summary>
		/// <returns>empty string, :portnumber or ''</returns>
		private string portToUseIncludingColon {
			get {
				// && binds tighter than ||, so the port is left out only for 443 over https or 80
				// over http. Any other pairing, such as 443 over http, keeps ":443".
				if(IsSecure && Port == 443 || !IsSecure && Port == 80) {
					return "";
				}

				// Port is always set when this runs because toUrl checks it for null first. With a
				// null Port this would give a bare ":".
				string port = ":";
				port += Port.ToString();

				return port;
			}
		}

		/// <summary>
		/// Returns http:// if secure is false or https:// if secure is true.
		/// </summary>
		/// <returns>http:// or https://</returns>
		private string protocol {
			get {
				if(this.IsSecure) {
					return "https://";
				}
				return "http://";
			}
		}

		public static StructuredLoadUrl Create(bool isSecure, string hostName, int port, string tableName, IAPIConnector provider, bool includeGarvovexViewAppId, 
				eResponseFormat format, string accessToken) {
			StructuredLoadUrl url = new StructuredLoadUrl();
			// A Raw format never sets Format, so no format parameter appears for raw loads.
			url.IsRaw = format == eResponseFormat.Raw;
			url.IsSecure = isSecure;
			url.Hostname = hostName;
			url.Port = port;
			url.ConnectorID = provider.ConnectorId;
			url.TableName = tableName;
			url.IncludeAppId = includeGarvovexViewAppId;

			// Add any custom table params
			if(provider is IAdditionalTableConfig) {
				NameValueCollection queryStringParameters = (provider as IAdditionalTableConfig).GetQueryStringParameters(tableName);
				if(queryStringParameters != null && queryStringParameters.Count > 0) {
					foreach(string k1 in queryStringParameters.Keys) {
						// Reserved names are compared here in lower case and skipped without an
						// error. A provider key that differs from a reserved name only in case is
						// dropped rather than reaching AddParam's exact-match throw.
						if(!CONSTS.RESERVED_PARAMETER_NAMES.Contains(k1.ToLower())) {
							url.AddParam(k1, queryStringParameters[k1]);
						}
					}
				}
			}

			// As long as theQVW is not raw, and the provided format is not the default, specify the format at the server.
			// format should also not be the DEFAULT_RESPONSE_FORMAT as the default doesn't need to be specified in the url, only through the web designer.
			if(format != eResponseFormat.Raw && format != CONSTS.DEFAULT_RESPONSE_FORMAT) {
				// The format is stored only when it is neither Raw nor the default, so the url
				// stays short for the common case.
				url.Format = format.EXT_ToQueryParam();
			}

			// Only specify the access token to use if one was provided in the load
			if(!String.IsNullOrEmpty(accessToken)) {
				url.LoadAccessToken = accessToken;
			}

			return url;
		}

		/// <summary>
		/// Gets the url in the structured manor, allowing for custom function handling for each section. By default, it will be formatted as "[key]=[value]".
		/// </summary>
		/// <param name="funcConnName">Connector name. Return the value you want to be added to the url for this piece</param>
		/// <param name="funcTableName"></param>
		/// <param name="funcParam">The function responds to a tuple (key, value) which was created by the user when the request was placed against our server (either through a structured load or API call)</param>
		/// <param name="funcFormat"></param>
		/// <returns></returns>
		private string toUrl(bool includeTableParams, Func<string, string> funcConnName = null, Func<string, string> funcTableName = null, 
				Func<string, string, string> funcParam = null, Func<string, string> funcFormat = null, Func<string, string> funcLoadAccessToken = null) {
			if(funcConnName == null) {
				funcConnName = s => s;
			}
			if(funcTableName == null) {
				funcTableName = t => CONSTS.ReservedParameterNames.table + "=" + t;
			}
			if(funcFormat == null) {
				funcFormat = f => CONSTS.ReservedParameterNames.format + "=" + f;
			}
			if(funcLoadAccessToken == null) {
				funcLoadAccessToken = t => CONSTS.ReservedParameterNames.loadAccessToken + "=" + t;
			}

			StringBuilder sb = new StringBuilder(protocol + Hostname);
			if (Port != null) {
				sb.Append(portToUseIncludingColon);
			}
			sb.Append("/data");

			// Add the connector id (is required so is not wrapped in any additional logic)
			sb.Append("?" + CONSTS.ReservedParameterNames.connectorID + "=" + ConnectorID);

			sb.Append("&" + funcTableName(TableName));

			if(includeTableParams) {
				// funcParam has no default, so any caller passing includeTableParams as true must
				// supply it. Both public callers do.
				var parameters = from p in _params select funcParam(p.Name, p.EncodedValue);
				string param = string.Join("&", parameters.ToArray());
				// An empty parameter list joins to "", and no stray "&" is added.
				if(!String.IsNullOrEmpty(param)) {
					sb.Append("&" + param);
				}
			}

			// Add the GarvovexView application id
			if(IncludeAppId) {
				// Only the key and "=" are written, and the value is left empty.
				sb.Append("&" + CONSTS.ReservedParameterNames.appID + "=");
			}

			// If informed, add the format (only need to include the format when NOT RAW. Also default format doesn't now need to be included either)
			if(!String.IsNullOrEmpty(Format)) {
				sb.Append("&" + funcFormat(Format));
			}

			// Add the load access token (encode since it is provided by the person)
			if(!String.IsNullOrEmpty(LoadAccessToken)) {
				// Only the token is encoded at this point. ConnectorID and TableName are appended
				// exactly as stored, while parameter values arrive already encoded through
				// EncodedValue.
				sb.Append("&" + funcLoadAccessToken(Web.UrlEncode(LoadAccessToken)));
			}

			return sb.ToString();
		}

		/// <summary>
		/// Returns the Url string with html added to allow special color coding for features. Free to use in your web page.
		/// </summary>
		/// <returns></returns>
		public string ToHtmlUrl(bool includeBootstrapToolTips) {
			// The tooltip attributes go only on parameter values, marking them as the parts a load
			// script may change.
			string bootStrapToolTip = " data-toggle='tooltip' data-placement='right' ng-attr-title='This is an input parameter from the table which you can change in the load script/request.'";
			if(!includeBootstrapToolTips) {
				bootStrapToolTip = "";
			}

			return toUrl(true, cn => "<span class='script-connector-name'>" + cn + "</span>",
							tn => "<span class='script-table'>table</span>=<span class='script-table-name'>" + tn + "</span>",
							(k, v) => "<span class='script-param-name'>" + k + "</span>=<span class='script-param-value'" + bootStrapToolTip + ">" + v + "</span>",
							fm => "<span class='script-param-format'>format</span>=<span class='script-param-format-value'>" + fm + "</span>",
							lat => "<span class='script-param-load-access-token'>loadAccessToken</span>=<span class='script-param-load-access-token-value'>" + lat + "</span>"
						);
		}

		/// <summary>
		/// Returns the url as the basic url which still includes the protocol, hostname, and all parameters url encoded.
		/// </summary>
		/// <returns></returns>
		public string ToBasicUrl() {
			// Null selectors fall back to the plain "key=value" forms set up in toUrl.
			return toUrl(true, null, null, (k, v) => (k + "=" + v), null, null);
		}

		/// <summary>
		/// Contains a single parameter.
		/// </summary>
		public class Param {
			public readonly string Name;
			public readonly string Value;
			/// <summary>
			/// UrlEncode is followed by an explicit swap of the apostrophe for %27, so the encoded
			/// value never carries a raw apostrophe.
			/// </summary>
			public string EncodedValue { get { return (Web.UrlEncode(Value).Replace("'", "%27")); } }
			public Param(string name, string valueNotUrlEncoded) {
				Name = name;
				Value = valueNotUrlEncoded;
			}
		}
	}
}
