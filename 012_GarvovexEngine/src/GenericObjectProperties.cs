/*
 * Holds a generic object's property set as keyed entries read and written through Get and Set, and
 * resolves the object it extends. The extended object is fetched once through the session's app
 * and cached as a task. Layoutable definition paths come from the extended object's properties if
 * there is one, otherwise from this object, and are cached too. The synchronous properties block
 * on the async methods using the session's cancellation token.
 */
using System;
using System.Dynamic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Communication;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass]
    [PropertiesFor("Garvovex.Engine.GenericObjectLayout")]
    public class GenericObjectProperties : AbstractStructure, IGenericObjectProperties
    {
        /// <summary>
        /// Created on the first call and reused, so the fetch runs at most once unless it throws
        /// before a task is stored.
        /// </summary>
        Task<GenericObject> _extendsObject;
        private string[] _layoutableDefPaths;

        public Task<GenericObject> GetExtendsObjectAsync()
        {
            // An empty ExtendsId yields a completed null task, and a missing session throws at
            // once. A fetch that returns null faults the cached task, so every later call returns
            // that same faulted task.
            if (_extendsObject == null)
                if (string.IsNullOrEmpty(ExtendsId))
                    _extendsObject = Task.FromResult<GenericObject>(null);
                else if (this.Session != null)
                    _extendsObject = this.Session.App.GetObjectAsync<GenericObject>(ExtendsId).ContinueWith(task => 
                        {
                            // Reading Result rethrows any failure of the fetch itself, wrapped in
                            // an AggregateException.
                            if (task.Result == null)
                            {
                                throw new MasterObjectException("Object '" + this.Info.Id + "' claims to extend non-existent object '" + this.ExtendsId + "'.");
                            }
                            return task.Result;
                        });
                else
                    throw new Exception("Cannot access ExtendsObject. Session not set.");
            return _extendsObject;
        }

        [JsonIgnore]
        public GenericObject ExtendsObject => GarvovexConnection.AwaitResponse(GetExtendsObjectAsync(), nameof(ExtendsObject), Session.CancellationToken);

        public async Task<string[]> GetLayoutableDefPathsAsync()
        {
            if (_layoutableDefPaths != null)
                return _layoutableDefPaths;
            var extendsObject = await GetExtendsObjectAsync().ConfigureAwait(continueOnCapturedContext: false);
            // When an extended object exists, its properties supply the paths and this object's
            // own are not consulted.
            var defPathSource = extendsObject != null ? await extendsObject.GetPropertiesAsync().ConfigureAwait(continueOnCapturedContext: false) : this;
            _layoutableDefPaths = defPathSource.GetDefPathList();
            return _layoutableDefPaths;
        }

        [JsonIgnore]
        public string[] LayoutableDefPaths => GarvovexConnection.AwaitResponse(GetLayoutableDefPathsAsync(), nameof(LayoutableDefPaths), Session.CancellationToken);

        string[] GetDefPathList()
        {
            // For instance, "b/qListObjectDef", "a/qHyperCubeDef" and "a/qInfo" give
            // ["a/qHyperCubeDef", "b/qListObjectDef"].
            return GetAllPropertyPaths(true).Where((string p) => p.EndsWith("qHyperCubeDef") || p.EndsWith("qListObjectDef")).OrderBy((string s) => s).ToArray();
        }

        /// <summary>
        /// Each property below maps to the entry under its JSON key through Get and Set.
        /// </summary>
        [JsonProperty("qInfo")]
        public NxInfo Info
        {
            get { return Get<NxInfo>("qInfo"); }
            set { Set("qInfo", value); }
        }

        /// <summary>
        /// Empty or null means nothing is extended.
        /// </summary>
        [JsonProperty("qExtendsId")]
        public string ExtendsId
        {
            get { return Get<string>("qExtendsId"); }
            set { Set("qExtendsId", value); }
        }

        [JsonProperty("qMetaDef")]
        public NxMetaDef MetaDef
        {
            get { return Get<NxMetaDef>("qMetaDef"); }
            set { Set("qMetaDef", value); }
        }

        [JsonProperty("qStateName")]
        public string StateName
        {
            get { return Get<string>("qStateName"); }
            set { Set("qStateName", value); }
        }
    }
}
