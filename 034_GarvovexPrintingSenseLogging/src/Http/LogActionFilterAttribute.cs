/*
 * Carries per-action logging settings as a Web API action filter attribute placed on methods.
 * HttpLogEngine.LogHandledRequest reads its properties: the three audit flags choose which entries
 * are written, and ManualLogging turns them all off. Service, UseCase and SecurityClassType are
 * copied into the entries. The constructor sets defaults, so an attribute with no named arguments
 * is enabled and public, uses GET, and has every audit flag off.
 */
using System;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.Web.Routing;
using SelneTro.Common.Communication.REST.Server;
using SelneTro.Common.Logging;

namespace Garvovex.Printing.Sense.Logging.Http
{
    [AttributeUsage(AttributeTargets.Method)]
    public class LogActionFilterAttribute : ActionFilterAttribute
    {
        private string _bodyParameter;
        private string _uriTemplate;

        public LogActionFilterAttribute()
        {
            ID = new Guid().ToString();
            StandardID = new Guid().ToString();
            Method = HTTPMethod.Get;
            URITemplate = null;
            BodyParameter = null;

            Enabled = true;

            Public = true;

            // Starts as an empty array rather than null.
            AcceptableFileContentTypes = new FileContentType[0];

            AuditActivityLog = false;

            AuditSecurityLog = false;

            AuditServiceLog = false;

            SecurityClassType = SecurityClass.Undefined;

            UseCase = UseCase.Undefined;

            Service = GarvovexService.Undefined;

            ManualLogging = false;
        }

        public override void OnActionExecuted(HttpActionExecutedContext filterContext)
        {
        }

        private void Log(string methodName, RouteData routeData)
        {
            var controllerName = routeData.Values["controller"];
            var actionName = routeData.Values["action"];
            var message = String.Format("{0} controller:{1} action:{2}", methodName, controllerName, actionName);
        }

        public HttpLogEngine LogEngine { get; set; }
        public string ID { get; set; }
        public string StandardID { get; set; }
        public HTTPMethod Method { get; set; }

        public string URITemplate
        {
            get { return _uriTemplate; }
            // Leading slashes are stripped on assignment, so "/printers/{id}" and "printers/{id}"
            // store the same template; null stays null.
            set { _uriTemplate = value != null ? value.TrimStart('/') : null; }
        }

        public string BodyParameter
        {
            get
            {
                // may be null
                return _bodyParameter;
            }
            // An empty string is stored as null, so readers need only a null check.
            set { _bodyParameter = string.IsNullOrEmpty(value) ? null : value; }
        }

        public bool Enabled { get; set; }

        public bool AuditActivityLog { get; set; }

        public SecurityClass SecurityClassType { get; set; }

        public UseCase UseCase { get; set; }

        public GarvovexService Service { get; set; }

        public bool AuditSecurityLog { get; set; }

        public bool AuditServiceLog { get; set; }

        public bool BodyIsFile { get; set; }

        public string ResponseContentType { get; set; }

        public bool CanPartialUpdate { get; set; }

        public bool Public { get; set; }

        public FileContentType[] AcceptableFileContentTypes { get; set; }

        public bool ManualLogging { get; set; }
    }
}
