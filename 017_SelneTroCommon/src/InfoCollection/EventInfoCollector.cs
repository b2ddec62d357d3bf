/*
 * Gathers named info points about an event, adds host and per-call context points, and posts them
 * as JSON to a monitoring endpoint. CollectInfo first checks the enabled flag and the input. It
 * then merges three host points, built once in the constructor, with browser, client OS, user and
 * session points read from the call context. It groups all of these in an InfopointContainer under
 * one new Guid, converts that into a DpC, and hands it to Send. Send serializes the DpC itself and
 * posts the string to the "datapoints" path. Exceptions thrown inside CollectInfo are swallowed,
 * so a collection failure does not reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using SelneTro.Common.Communication.REST.Client;
using SelneTro.Common.Communication.REST.Server;
using SelneTro.Common.InfoCollection;
using SelneTro.Common.InfoCollection.Data;
using SelneTro.Communication.Communication;
using SelneTro.Logging;

namespace SelneTro.Common.InfoCollection
{
	public class EventInfoCollector : IEventInfoCollector, IInfoCollector
	{
		private const string URI_SUFFIX = "datapoints";

		private const string INVARIANT_KEY_SUFFIX = "_Filter";

		private const string INVARIANT_KEY_HOSTNAME = "HostName_Filter";

		private const string INVARIANT_KEY_BUILD_VERSION = "BuildVersion_Filter";

		private const string INVARIANT_KEY_SERVER_OS = "ServerOS_Filter";

		private const string INVARIANT_KEY_CLIENT_OS = "ClientOS_Filter";

		private const string INVARIANT_KEY_BROWSER = "Browser_Filter";

		private const string INVARIANT_KEY_USER_ID = "UserId_Filter";

		private const string INVARIANT_KEY_USER_DIRECTORY = "UserDirectory_Filter";

		private const string INVARIANT_KEY_PROXY_SESSION_ID = "ProxySessionId_Filter";

		private readonly IInfoCollectorSettings _settings;

		private readonly IInfoCollectorInvariantData _collectorInvariantData;

		/// <summary>
		/// Lazy defers resolution until first use. The call context below is resolved once and then
		/// reused for every later CollectInfo call on this instance.
		/// </summary>
		private readonly Lazy<IBaseRESTClientFactory> _restFactory;

		private readonly Lazy<ICallContext> _callContext;

		private readonly IQSLog _systemLog;

		/// <summary>
		/// Host name, build version and server OS are copied here once. The invariant data must
		/// therefore be filled, as InfoCollectorManager.Init does, before this collector is
		/// constructed, or these points carry empty values; later changes are not seen.
		/// </summary>
		private List<Infopoint> _staticInvariantInfoPoints;

		public EventInfoCollector(IInfoCollectorSettings settings, IInfoCollectorInvariantData collectorInvariantData, Lazy<IBaseRESTClientFactory> restFactory, IQSLogManager logManager, Lazy<ICallContext> callContext)
		{
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}
			if (collectorInvariantData == null)
			{
				throw new ArgumentNullException("collectorInvariantData");
			}
			if (restFactory == null)
			{
				throw new ArgumentNullException("restFactory");
			}
			if (logManager == null)
			{
				throw new ArgumentNullException("logManager");
			}
			if (callContext == null)
			{
				throw new ArgumentNullException("callContext");
			}
			_settings = settings;
			_collectorInvariantData = collectorInvariantData;
			_restFactory = restFactory;
			_callContext = callContext;
			_systemLog = logManager.GetLogger(Facility.Domain, GetType());
			_staticInvariantInfoPoints = new List<Infopoint>
			{
				new Infopoint("HostName_Filter", _collectorInvariantData.HostName),
				new Infopoint("BuildVersion_Filter", _collectorInvariantData.BuildVersion),
				new Infopoint("ServerOS_Filter", _collectorInvariantData.ServerOs)
			};
		}

		public void CollectInfo(string infoPointNameSpace, params Infopoint[] infoPoints)
		{
			try
			{
				// The flag lives on the settings object, which InfoCollectorManager sets to true
				// when initializing the instance it is given.
				if (!_settings.IsEnabled)
				{
					return;
				}
				if (infoPoints == null || !infoPoints.Any())
				{
					return;
				}
				List<Infopoint> list = new List<Infopoint>();
				list.AddRange(_staticInvariantInfoPoints);
				// These points are rebuilt on each call, so they reflect whichever user and
				// session the call context holds at that moment.
				list.AddRange(SetupInvariantData());
				InfopointContainer infopointContainer = new InfopointContainer(infoPointNameSpace, Guid.NewGuid(), list, infoPoints);
				// The container drops null points and points with empty values. For example, two
				// points that both have empty values leave nothing, and no request is made; the
				// invariant points alone are never sent.
				if (infopointContainer.InfoPoints.Count == 0)
				{
					return;
				}
				DpC dpc = infopointContainer.Convert();
				// The post is asynchronous, so its outcome arrives through the delegates in Send
				// rather than as an exception here.
				Send(dpc);
			}
			catch
			{
			}
		}

		public bool IsEnabled()
		{
			return _settings.IsEnabled;
		}

		private void Send(DpC dpc)
		{
			Uri endpoint = _settings.Endpoint;
			// A new client is created for each send, against whatever endpoint the settings hold
			// at that moment.
			IBaseRESTClient iBaseRESTClient = _restFactory.Value.Create(endpoint);
			// The payload is serialized here, and the post below passes the DoNotSerialize flag
			// along with this ready-made JSON string.
			string jsonStr = JsonConvert.SerializeObject(dpc);
			iBaseRESTClient.PostAsync<string>("datapoints", jsonStr, delegate(string msg)
			{
				_systemLog.DebugFormat("Successfully sent datapoints to uri {0} and got message {1} back", endpoint, msg);
			}, delegate(Exception ex)
			{
				// Only WebException failures are written, and to the console rather than the log;
				// every other error is dropped.
				if (ex is WebException)
				{
					Console.WriteLine(ex);
				}
			}, RESTCallFlags.DoNotSerialize);
		}

		private static string GetSecurityCallContextItem(ICallContext callContext, HttpConstants.SecurityParameter key)
		{
			// Takes the first value stored under the key, cast to string, or an empty string when
			// there is none, so a missing item simply produces no point later.
			IEnumerable<object> enumerable = callContext.Security[key];
			if (enumerable != null && enumerable.Any())
			{
				return (string)enumerable.First();
			}
			return string.Empty;
		}

		private List<Infopoint> SetupInvariantData()
		{
			List<Infopoint> list = new List<Infopoint>();
			ICallContext value = _callContext.Value;
			string securityCallContextItem = GetSecurityCallContextItem(value, HttpConstants.SecurityParameter.UserAgentRawString);
			AddPointIfNotEmpty("Browser_Filter", securityCallContextItem, list);
			string securityCallContextItem2 = GetSecurityCallContextItem(value, HttpConstants.SecurityParameter.OS);
			// The SSO OS value is appended only when a base OS value exists. For example, OS "A"
			// and SSO OS "B" give "A B", while an SSO OS on its own is dropped.
			if (!string.IsNullOrEmpty(securityCallContextItem2))
			{
				string securityCallContextItem3 = GetSecurityCallContextItem(value, HttpConstants.SecurityParameter.SsoOS);
				if (!string.IsNullOrEmpty(securityCallContextItem3))
				{
					securityCallContextItem2 = securityCallContextItem2 + " " + securityCallContextItem3;
				}
			}
			AddPointIfNotEmpty("ClientOS_Filter", securityCallContextItem2, list);
			AddPointIfNotEmpty("UserDirectory_Filter", value.UserDirectory, list);
			AddPointIfNotEmpty("UserId_Filter", value.UserId, list);
			AddPointIfNotEmpty("ProxySessionId_Filter", value.ProxySession, list);
			return list;
		}

		private void AddPointIfNotEmpty(string infopointKey, string infoPointValue, List<Infopoint> infoPoints)
		{
			// Skipping empty values keeps absent context items out of the payload.
			if (!string.IsNullOrEmpty(infoPointValue))
			{
				infoPoints.Add(new Infopoint(infopointKey, infoPointValue));
			}
		}
	}
}
