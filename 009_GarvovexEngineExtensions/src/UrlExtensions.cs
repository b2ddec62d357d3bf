/*
 * Builds browser links that open a single sheet or visualization from an engine server address.
 * Both public SingleUrl methods share the private MakeUrl, which starts the /single query with the
 * escaped app id and appends option, callback and identity parameters. Each caller then adds a
 * sheet or obj parameter chosen by the object's type and prefixes the scheme, host and port.
 */
using System;
using System.Linq;

namespace Garvovex.Engine.Extensions
{
    [Flags]
    public enum VisualizationOptions
    {
        None = 0,
        CurrentSelection = 1,
        Debug = 2,
        NoAnimate = 4,
        Manipulation = 8,
        Sheet = 16
    }

    public enum CallbackOptions
    {
        None = 0,
        InternetExplorer = 1,
        Others = 2
    }

    public static class UrlExtensions
    {
        #region Private Methods

        /// <summary>
        /// The session token must not be null, since Contains is called on it; an empty token adds
        /// no identity.
        /// </summary>
        private static string MakeUrl(IAppIdentifier appIdentifier, VisualizationOptions options,
            CallbackOptions callback, string sessionToken)
        {
            string url = string.Format("/single?appid={0}", Uri.EscapeDataString(appIdentifier.AppId));

            if (options != VisualizationOptions.None)
            {
                // Join receives the single enum value, so the flags' own text is used:
                // CurrentSelection | Debug gives "&opt=CurrentSelection, Debug", and the
                // replacements turn it into "&opt=currsel, debug"; Manipulation and Sheet keep
                // their names.
                url += "&opt=" + string.Join(", ", options);
                url = url.Replace("CurrentSelection", "currsel");
                url = url.Replace("Debug", "debug");
                url = url.Replace("NoAnimate", "noanimate");
            }

            if (callback != CallbackOptions.None)
            {
                // InternetExplorer is sent as callback=test and Others as callback=external.
                url += "&callback=" + callback;
                url = url.Replace("InternetExplorer", "test");
                url = url.Replace("Others", "external");
            }

            string identity = sessionToken;
            // Only tokens containing /identity/ add an identity, taken from after the last
            // occurrence: "a/identity/b" gives "&identity=b".
            if (sessionToken.Contains("/identity/"))
            {
                identity = sessionToken.Split(new[] {"/identity/"}, StringSplitOptions.None).Last();
                url += "&identity=" + identity;
            }
            return url;
        }

        private static string MakeUrl(IAppIdentifier appIdentifier, VisualizationOptions options,
            CallbackOptions callback, ISession session)
        {
            // A null session maps to an empty token, so no identity is added.
            return MakeUrl(appIdentifier, options, callback, session == null ? string.Empty : session.SessionToken);
        }

        #endregion

        #region Public Methods

        public static Uri SingleUrl(this IGenericObject genericObject,
                                    VisualizationOptions options = VisualizationOptions.None,
                                    CallbackOptions callback = CallbackOptions.None)
        {
            // The cast requires the concrete GenericObject type, whose Session supplies the token,
            // server address and app identifier.
            GenericObject obj = (GenericObject)genericObject;
            string sessionToken = obj.Session.SessionToken;
            string id = genericObject.Layout.Info.Id;
            Uri uri = obj.Session.ServerUri;
            IAppIdentifier app = obj.Session.Session.AppIdentifier;
            string url = MakeUrl(app, options, callback, sessionToken);
            url += (genericObject.Layout.Info.Type == "sheet" ? "&sheet=" : "&obj=") + id;
            bool isSecure = uri.Scheme == "wss";
            return new Uri(
                string.Format("http{0}://{1}{2}{3}", isSecure ? "s" : "", uri.Host, isSecure ? "" : ":" + uri.Port,
                            url));
        }

        /// <summary>
        /// Gets URL to single visualization, the object's type (sheet, visualization) is found automatically.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="appIdentifier"></param>
        /// <param name="objectIdentifier"></param>
        /// <param name="options"></param>
        /// <param name="callback"></param>
        /// <param name="session"> </param>
        /// <returns></returns>
        public static Uri SingleUrl(this ILocation location, IAppIdentifier appIdentifier, string objectIdentifier,
                                    VisualizationOptions options = VisualizationOptions.None,
                                    CallbackOptions callback = CallbackOptions.None,
                                    ISession session = null)
        {
            string url = MakeUrl(appIdentifier, options, callback, session);
            if (session == null)
            {
                // Without a session, a full session is opened for the app just to read the
                // object's info, and the app is disposed once its type is known.
                using (
                    var app = location.App(appIdentifier, Session.WithApp(appIdentifier, SessionType.Full), false))
                {
                    NxInfo info = app.GetGenericObject(objectIdentifier).GetInfo();
                    url += (info.Type == "sheet" ? "&sheet=" : "&obj=") + objectIdentifier;
                }
            }
            else
            {
                // With a session, the active app for that session is used to look up the type.
                using (var app = location.ActiveApp(appIdentifier, session))
                {
                    NxInfo info = app.GetGenericObject(objectIdentifier).GetInfo();
                    url += (info.Type == "sheet" ? "&sheet=" : "&obj=") + objectIdentifier;
                }
            }
            // Unlike the generic-object overload, https addresses count as secure here as well as
            // wss.
            bool isSecure = location.ServerUri.Scheme == "wss" || location.ServerUri.Scheme == "https";
            return new Uri(
                string.Format("http{0}://{1}{2}{3}", isSecure ? "s" : "", location.ServerUri.Host,
                            isSecure ? "" : ":" + location.ServerUri.Port,
                            url));
        }

        #endregion
    }
}
