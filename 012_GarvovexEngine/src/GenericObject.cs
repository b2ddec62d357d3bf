/*
 * Wraps one server-side generic object, addressed by its integer Handle, and turns its methods
 * into requests sent through the owning Session. Most remote calls come as a chain: a blocking
 * wrapper that hands the task to GarvovexConnection.AwaitResponse, an async form passing a null
 * AsyncHandle, an async form with the handle that picks the default decoder, and a generic form
 * that builds a Request and passes it with a decoder to Session.SendAsync. The protected virtual
 * decoders mostly read one named field of the Response. Child creation and destruction also call
 * empty Will/Did hooks, and a few helpers read the cached Properties and Layout instead of asking
 * the server.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Garvovex.Engine.Communication;
using Garvovex.Engine.Communication.IO;
using RpcConnection = SelneTro.JsonRpc.RpcConnection;
using System.Collections.Generic;

#pragma warning disable 612, 618

namespace Garvovex.Engine
{
  /// <summary>
  /// The static constructor at the end registers the class under the name "GenericObject" before
  /// any instance or static member is first used. The public constructor passes the same name with
  /// the handle to PropertyContainer, which holds the cached Properties and Layout that several
  /// helpers below read.
  /// </summary>
  public class GenericObject : PropertyContainer, ITransient, IGenericObject
  {
    /// <summary>
    /// Starts false. MarkAsTransient sets it, and the internal setter lets other code in the
    /// assembly change it without touching the Disposing handler that MarkAsTransient attaches.
    /// </summary>
    public bool IsTransient { get; internal set; }

    /// <summary>
    /// Each call adds one more Disposing handler, so calling it twice makes disposal run
    /// OnSessionObjectDisposing twice. The handler is attached before the flag is set.
    /// </summary>
    public void MarkAsTransient()
    {
      Disposing += (sender, args) => OnSessionObjectDisposing();
      IsTransient = true;
    }

    /// <summary>
    /// Runs on disposal once MarkAsTransient has been called. If the object is not already closed,
    /// it asks the session's app to destroy the server-side object by this Id. The returned task is
    /// not awaited, so disposal does not wait for the server. When Session.App is null, the
    /// null-conditional skips the call and nothing is sent.
    /// </summary>
    void OnSessionObjectDisposing()
    {
      if (!IsClosed)
        Session.App?.DestroyGenericSessionObjectAsync(Id);
    }

    #region Generated methods

    /// <summary>
    /// Resolves the child through Session.GetQixObject. It passes the id, the generic sender
    /// GetChildAsync&lt;GenericObject&gt; and the OnGetChildAsync decoder there, instead of calling
    /// SendAsync directly as the other getters in this class do.
    /// </summary>
    public Task<GenericObject> GetChildAsync(AsyncHandle asyncHandle, [QixName("qId")]string id)
    { 
      return Session.GetQixObject<GenericObject>(id,
        GetChildAsync<GenericObject>,
        OnGetChildAsync);
    }

    /// <summary>
    /// Blocking form that waits on CreateChildAsync itself instead of using AwaitResponse. It
    /// returns the created child of type T. Both arguments go through unchanged, and propForThis
    /// defaults to null.
    /// </summary>
    public T CreateChild<T>([QixName("qProp")]GenericObjectProperties prop,
      [QixName("qPropForThis")]GenericObjectProperties propForThis = null) where T : GenericObject
    {
      try
      {
        // The async call starts here, so the request is already on its way before the wait begins.
        // WillCreateChild has also run by the time this line returns.
        var task = this.CreateChildAsync<T>(prop, propForThis);
        // Task.Wait returns true when the task ends within RpcConnection.Timeout. It returns false
        // when time runs out, and then control falls through to the checks after the try block. A
        // cancelled session token makes Wait throw instead of returning false.
        if (task.Wait(RpcConnection.Timeout, Session.CancellationToken))
          return task.Result;
      }
      catch (AggregateException ae)
      {
        // A failed task surfaces here as an AggregateException. Flatten merges any nested
        // aggregates, and its InnerException is the first inner error, so the caller sees that
        // error rather than the wrapper.
        throw ae.Flatten().InnerException;
      }
      // This runs only after the wait returned false. Checking cancellation first means a session
      // cancelled just as the timeout elapsed reports OperationCanceledException, and only a plain
      // expiry becomes TimeoutException.
      Session.CancellationToken.ThrowIfCancellationRequested();
      throw new TimeoutException($"Method \"CreateChild\" timed out");
    }

    /// <summary>
    /// The Optional attribute lets callers leave out propForThis, which then arrives as null. The
    /// null AsyncHandle and the explicit OnCreateChildAsync&lt;T&gt; decoder are passed on to the
    /// full overload below.
    /// </summary>
    public Task<T> CreateChildAsync<T>([QixName("qProp")]GenericObjectProperties prop,
      [System.Runtime.InteropServices.Optional][QixName("qPropForThis")]GenericObjectProperties propForThis) where T : GenericObject
    {
      return CreateChildAsync<T>(null, OnCreateChildAsync<T>, prop, propForThis);
    }

    /// <summary>
    /// onResult may be null. The ?? then falls back to OnCreateChildAsync&lt;T&gt;, so the
    /// DidCreateChild hook still runs for callers that pass no decoder.
    /// </summary>
    public Task<T> CreateChildAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qProp")]GenericObjectProperties prop,
      [System.Runtime.InteropServices.Optional][QixName("qPropForThis")]GenericObjectProperties propForThis) where T : GenericObject
    { 
      // The hook runs synchronously before the request is built, with the arguments swapped:
      // propForThis goes in as the parent's properties and prop as the new child's. It runs even
      // if sending or the server call later fails, so overrides should not assume that a child
      // will exist.
      WillCreateChild(propForThis, prop);
      // These names line up one-to-one with prop and propForThis in the Request below. Keep count
      // and order in step if a parameter is ever added.
      var parameterNames = new[] { "qProp", "qPropForThis" };
      return Session.SendAsync<T>(
        new Request(asyncHandle, Handle, "CreateChild", parameterNames, prop, propForThis),

        onResult ?? new Func<Response, T>(OnCreateChildAsync<T>)
      );
    }

    /// <summary>
    /// Reads the whole "result" entry through Value, where most decoders here read one named field
    /// through Result. Unlike the generic decoder below, it does not call DidCreateChild.
    /// </summary>
    protected virtual CreateChildResult OnCreateChildAsync(Response response)
    {
      return response.Value<CreateChildResult>("result");
    }

    /// <summary>
    /// Decodes the result with T as the return type. It passes the result's Info and the created
    /// object to DidCreateChild before returning that object, so a subclass hook sees the child
    /// before the awaiting caller does.
    /// </summary>
    protected T OnCreateChildAsync<T>(Response response) where T : GenericObject
    {
      var result = response.Value<CreateChildResult<T>>("result");
      DidCreateChild(result.Info, result.Return);
      return result.Return;
    }

    /// <summary>
    /// Empty extension points for subclasses. WillCreateChild runs before the CreateChild request
    /// is sent. DidCreateChild runs only inside OnCreateChildAsync&lt;T&gt;, so a caller-supplied
    /// onResult or the non-generic decoder skips it.
    /// </summary>
    protected virtual void DidCreateChild(NxInfo info, GenericObject genericObject) { }
    protected virtual void WillCreateChild(GenericObjectProperties parentGenericObjectProperties, GenericObjectProperties genericObjectProperties) { }

    /// <summary>
    /// Unlike CreateChild, this wrapper uses GarvovexConnection.AwaitResponse with the method name
    /// and the session token. Most blocking wrappers below follow this pattern. It returns the
    /// server's qSuccess flag.
    /// </summary>
    public bool DestroyChild([QixName("qId")]string id,
      [QixName("qPropForThis")]GenericObjectProperties propForThis = null)
    { return GarvovexConnection.AwaitResponse(DestroyChildAsync(id, propForThis), "DestroyChild", Session.CancellationToken); }

    public Task<bool> DestroyChildAsync([QixName("qId")]string id,
      [QixName("qPropForThis")]GenericObjectProperties propForThis = null)
    { return DestroyChildAsync(null, id, propForThis); }

    /// <summary>
    /// The lambda captures id so that OnDestroyChildAsync can pass it to DidDestroyChild, because
    /// the response is only read for qSuccess and does not carry the id back.
    /// </summary>
    public Task<bool> DestroyChildAsync(AsyncHandle asyncHandle, [QixName("qId")]string id,
      [System.Runtime.InteropServices.Optional][QixName("qPropForThis")]GenericObjectProperties propForThis)
    {
      return DestroyChildAsync<bool>(null, response => OnDestroyChildAsync(response, id), id, propForThis);
    }

    /// <summary>
    /// WillDestroyChild runs before sending, even if the call then fails. onResult goes to
    /// SendAsync as given; there is no fallback decoder like CreateChildAsync's. The Did hook runs
    /// only when the decoder is OnDestroyChildAsync or something that calls it.
    /// </summary>
    public Task<T> DestroyChildAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qId")]string id,[QixName("qPropForThis")]GenericObjectProperties propForThis)
    { 
      WillDestroyChild(id, propForThis);
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "DestroyChild", null, id, propForThis),
        onResult);
    }

    /// <summary>
    /// Reads qSuccess and reports it to DidDestroyChild whether it is true or false, so the hook
    /// also sees attempts the server refused.
    /// </summary>
    protected bool OnDestroyChildAsync(Response response, string id)
    {
      var success = response.Result<bool>("qSuccess");
      DidDestroyChild(success, id);
      return success;
    }

    /// <summary>
    /// Empty by default. DidDestroyChild gets the success flag and child id after decoding.
    /// WillDestroyChild gets the id and the propForThis argument before the request goes out.
    /// </summary>
    protected virtual void DidDestroyChild(bool success, string childId) { }
    protected virtual void WillDestroyChild(string childId, GenericObjectProperties genericObjectProperties) { }

    /// <summary>
    /// Blocks until the server answers and returns nothing. Unlike the single-child calls, no
    /// Will/Did hooks are involved.
    /// </summary>
    public void DestroyAllChildren([QixName("qPropForThis")]GenericObjectProperties propForThis = null)
    { GarvovexConnection.AwaitResponse(DestroyAllChildrenAsync(propForThis), "DestroyAllChildren", Session.CancellationToken); }

    public Task DestroyAllChildrenAsync([QixName("qPropForThis")]GenericObjectProperties propForThis = null)
    { return DestroyAllChildrenAsync(null, propForThis); }
    
    /// <summary>
    /// propForThis is the only argument after the handle. It defaults to null, which is placed in
    /// the Request as is. SendAsync is called without a decoder because no result is read.
    /// </summary>
    public Task DestroyAllChildrenAsync(AsyncHandle asyncHandle,
      [QixName("qPropForThis")]GenericObjectProperties propForThis = null)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "DestroyAllChildren", null, propForThis));
    }

    protected virtual GenericObject OnGetMasterObjectAsync(Response response)
    {
      return response.Result<GenericObject>("qReturn");
    }

    /// <summary>
    /// Same wait pattern as CreateChild. Completion within RpcConnection.Timeout returns, a failure
    /// rethrows the first flattened inner exception, and expiry reports cancellation first, then
    /// TimeoutException naming Link.
    /// </summary>
    public void Link(string masterId)
    {
      try
      {
        var task = LinkAsync(masterId);
        if (task.Wait(RpcConnection.Timeout, Session.CancellationToken))
          return;
      }
      catch (AggregateException ae)
      {
        throw ae.Flatten().InnerException;
      }
      Session.CancellationToken.ThrowIfCancellationRequested();
      throw new TimeoutException($"Method \"Link\" timed out");
    }

    public Task LinkAsync(string masterId)
    {
      return LinkAsync(null, masterId);
    }

    public Task LinkAsync(AsyncHandle asyncHandle, string masterId)
    {
      return DestroyAllChildrenAsync(asyncHandle, new GenericObjectProperties { Info = Properties.Info, ExtendsId = masterId });
    }

    /// <summary>
    /// Same timeout and cancellation handling as Link, with the timeout message naming Unlink.
    /// </summary>
    public void Unlink()
    {
      try
      {
        var task = UnlinkAsync();
        if (task.Wait(RpcConnection.Timeout, Session.CancellationToken))
          return;
      }
      catch (AggregateException ae)
      {
        throw ae.Flatten().InnerException;
      }
      Session.CancellationToken.ThrowIfCancellationRequested();
      throw new TimeoutException($"Method \"Unlink\" timed out");
    }

    public Task UnlinkAsync()
    {
      return UnlinkAsync(null);
    }

    /// <summary>
    /// Copies from the object whose id is in the cached Properties.ExtendsId. Properties must
    /// already be loaded, or reading ExtendsId throws NullReferenceException. The id is read when
    /// this method runs, not when the request completes.
    /// </summary>
    public Task UnlinkAsync(AsyncHandle asyncHandle)
    {
      return CopyFromAsync(asyncHandle, Properties.ExtendsId);
    }


    /// <summary>
    /// Same wait pattern as Link. The timeout covers both steps of DuplicateAsAsync together, not
    /// each step separately.
    /// </summary>
    public void DuplicateAs(string id, string asType)
    {
      try
      {
        var task = DuplicateAsAsync(id, asType);
        // The wait covers the task returned by DuplicateAsAsync, which ends when the copy ends.
        if (task.Wait(RpcConnection.Timeout, Session.CancellationToken))
          return;
      }
      catch (AggregateException ae)
      {
        throw ae.Flatten().InnerException;
      }
      Session.CancellationToken.ThrowIfCancellationRequested();
      throw new TimeoutException($"Method \"DuplicateAs\" timed out");
    }

    public Task DuplicateAsAsync(string id, string asType)
    {
      return DuplicateAsAsync(null, id, asType);
    }

    /// <summary>
    /// Two requests in sequence. The app first creates a new generic object whose Info has the
    /// given id and type. The continuation then asks that new object to CopyFrom this object's Id.
    /// Unwrap makes the returned task finish only when the copy finishes. If creation faults,
    /// task.Result throws inside the continuation, and the returned task faults too. Session.App
    /// must not be null, or the call throws before anything is sent.
    /// </summary>
    public Task DuplicateAsAsync(AsyncHandle asyncHandle, string id, string asType)
    {
      return Session.App
        .CreateGenericObjectAsync(asyncHandle, new GenericObjectProperties() { Info = new NxInfo { Id = id, Type = asType } })
        .ContinueWith(task => task.Result.Return.CopyFromAsync(asyncHandle, Id)).Unwrap();
    }

    /// <summary>
    /// Reads the cached Properties without a round trip, so it reflects the last loaded state. It
    /// throws if Properties or its LayoutableDefPaths is null. The async twin below fetches fresh
    /// properties instead.
    /// </summary>
    public int DefCount()
    {
      return Properties.LayoutableDefPaths.Length;
    }

    /// <summary>
    /// Each async def-path helper fetches properties with GetPropertiesAsync and computes in a
    /// ContinueWith. If the fetch faults, task.Result throws inside the continuation, and the
    /// returned task faults with that error wrapped in an AggregateException.
    /// </summary>
    public Task<int> DefCountAsync()
    {
      return GetPropertiesAsync().ContinueWith(task => task.Result.LayoutableDefPaths.Length);
    }

    /// <summary>
    /// Array.IndexOf uses string equality, returns the first match and returns -1 when the path is
    /// absent. With paths ["/qHyperCubeDef", "/qListObjectDef"], "/qListObjectDef" gives 1 and
    /// "/qOther" gives -1.
    /// </summary>
    public int IndexOfDefPath(string defPath)
    {
      return Array.IndexOf(Properties.LayoutableDefPaths, defPath);
    }

    /// <summary>
    /// Same lookup as the cached version, but against properties fetched now. The two can therefore
    /// differ if the server's properties changed since the cache was filled.
    /// </summary>
    public Task<int> IndexOfDefPathAsync(string defPath)
    {
      return GetPropertiesAsync().ContinueWith(task => Array.IndexOf(task.Result.LayoutableDefPaths, defPath));
    }

    /// <summary>
    /// The results keep the input order and length, and duplicate paths in defPaths give duplicate
    /// indexes. ToArray evaluates everything during the call. Against the two paths above,
    /// ["/qListObjectDef", "/x"] gives [1, -1].
    /// </summary>
    public int[] IndexOfDefPath(string[] defPaths)
    {
      return defPaths.Select(defPath => Array.IndexOf(Properties.LayoutableDefPaths, defPath)).ToArray();
    }

    /// <summary>
    /// Same per-element lookup as the cached batch version, done inside the continuation once the
    /// fresh properties arrive.
    /// </summary>
    public Task<int[]> IndexOfDefPathAsync(string[] defPaths)
    {
      return GetPropertiesAsync().ContinueWith(task => defPaths.Select(defPath => Array.IndexOf(task.Result.LayoutableDefPaths, defPath)).ToArray());
    }

    /// <summary>
    /// ElementAt throws for an index outside 0..Length-1 instead of returning null. With the two
    /// paths above, index 0 returns "/qHyperCubeDef" and index 2 throws.
    /// </summary>
    public string DefPathAtIndex(int index)
    {
      return Properties.LayoutableDefPaths.ElementAt(index);
    }

    public Task<string> DefPathAtIndexAsync(int index)
    {
      return GetPropertiesAsync().ContinueWith(task => task.Result.LayoutableDefPaths.ElementAt(index));
    }

    /// <summary>
    /// Maps each index in order. One out-of-range index throws from inside ToArray, and no partial
    /// array is returned.
    /// </summary>
    public string[] DefPathAtIndex(int[] indexes)
    {
      return indexes.Select(i => Properties.LayoutableDefPaths.ElementAt(i)).ToArray();
    }

    /// <summary>
    /// Same mapping as the cached version. An out-of-range index faults the returned task instead
    /// of throwing to the caller directly.
    /// </summary>
    public Task<string[]> DefPathAtIndexAsync(int[] indexes)
    {
      return GetPropertiesAsync().ContinueWith(task => indexes.Select(i => task.Result.LayoutableDefPaths.ElementAt(i)).ToArray());
    }

    /// <summary>
    /// No request is sent. A new pager is built around this object and the given path on every
    /// call, and the path is not checked against LayoutableDefPaths.
    /// </summary>
    public HyperCubePager GetHyperCubePager(string hyperCubePath)
    {
      return new HyperCubePager(this, hyperCubePath);
    }

    /// <summary>
    /// Blocks on the async version below until AwaitResponse returns the sequence of pagers.
    /// </summary>
    public IEnumerable<HyperCubePager> GetAllHyperCubePagers()
    {
      return GarvovexConnection.AwaitResponse(GetAllHyperCubePagersAsync(), "GetAllHyperCubePagers", Session.CancellationToken);
    }

    /// <summary>
    /// Fetches fresh properties, then their layoutable def paths asynchronously, and keeps the
    /// paths whose text ends in "qHyperCubeDef", using EndsWith with its default culture-sensitive
    /// comparison. ConfigureAwait(false) means the continuations do not need the caller's
    /// synchronization context, which matters because the blocking wrapper above waits on this
    /// task.
    /// </summary>
    public async Task<IEnumerable<HyperCubePager>> GetAllHyperCubePagersAsync()
    {
      var paths = (await (await GetPropertiesAsync().ConfigureAwait(false)).GetLayoutableDefPathsAsync().ConfigureAwait(false)).Where(p => p.EndsWith("qHyperCubeDef"));
      // Select is deferred. A new HyperCubePager is built each time the returned sequence is
      // enumerated, so callers that need the same instances across passes should materialize it
      // first.
      return paths.Select(GetHyperCubePager);
    }

    /// <summary>
    /// Like GetHyperCubePager, this builds a fresh pager without contacting the server or checking
    /// the path.
    /// </summary>
    public ListObjectPager GetListObjectPager(string listObjectPath)
    {
      return new ListObjectPager(this, listObjectPath);
    }

    /// <summary>
    /// Unlike the hypercube version, this reads the cached Properties synchronously.
    /// LayoutableDefPaths is taken when the method is called, but the filtering and pager
    /// construction run lazily on each enumeration.
    /// </summary>
    public IEnumerable<ListObjectPager> GetAllListObjectPagers()
    {
      return Properties.LayoutableDefPaths.Where(p => p.EndsWith("qListObjectDef")).Select(GetListObjectPager);
    }

    /// <summary>
    /// Pattern for the blocking wrappers from here on: the async call starts at once, and
    /// GarvovexConnection.AwaitResponse receives that task, the method name and the session's
    /// cancellation token.
    /// </summary>
    public GenericObjectLayout GetLayout()
    { return GarvovexConnection.AwaitResponse(GetLayoutAsync(), "GetLayout", Session.CancellationToken); }

    public Task<GenericObjectLayout> GetLayoutAsync()
    { return GetLayoutAsync(null); }

    /// <summary>
    /// Passes OnGetLayoutAsync as the decoder to the generic GetLayoutAsync&lt;T&gt;. A subclass
    /// can override the decoder to return a derived layout.
    /// </summary>
    public Task<GenericObjectLayout> GetLayoutAsync(AsyncHandle asyncHandle)
    { 
      return GetLayoutAsync<GenericObjectLayout>(asyncHandle, OnGetLayoutAsync);
    }

    /// <summary>
    /// Reads the qLayout field. The same method is also handed to the base class by
    /// GetLayoutCallback at the end of the class, so an override affects both paths.
    /// </summary>
    protected virtual GenericObjectLayout OnGetLayoutAsync(Response response)
    {
      return response.Result<GenericObjectLayout>("qLayout");
    }

    /// <summary>
    /// Four-level chain used by most remote calls below: this blocking wrapper, an async form with
    /// a null AsyncHandle, an async form with the handle that supplies the default decoder, and the
    /// generic form that builds and sends the Request.
    /// </summary>
    public IEnumerable<NxDataPage> GetListObjectData([QixName("qPath")]string path, [QixName("qPages")]IEnumerable<NxPage> pages)
    { return GarvovexConnection.AwaitResponse(GetListObjectDataAsync(path, pages), "GetListObjectData", Session.CancellationToken); }

    public Task<IEnumerable<NxDataPage>> GetListObjectDataAsync([QixName("qPath")]string path, [QixName("qPages")]IEnumerable<NxPage> pages)
    { return GetListObjectDataAsync(null, path, pages); }

    public Task<IEnumerable<NxDataPage>> GetListObjectDataAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qPages")]IEnumerable<NxPage> pages)
    { 
      return GetListObjectDataAsync<IEnumerable<NxDataPage>>(asyncHandle, OnGetListObjectDataAsync, path, pages);
    }

    /// <summary>
    /// The Request carries the async handle, this object's Handle, the method name, null in place
    /// of parameter names, then path and pages in the order of their QixName wire names. Callers
    /// can pass their own onResult to decode the Response into any type T.
    /// </summary>
    public Task<T> GetListObjectDataAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qPages")]IEnumerable<NxPage> pages)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "GetListObjectData", null, path, pages),
        onResult);
    }

    /// <summary>
    /// The data-page decoders read qDataPages. The element type given to Result determines which
    /// page class the entries are decoded into.
    /// </summary>
    protected virtual IEnumerable<NxDataPage> OnGetListObjectDataAsync(Response response)
    {
      return response.Result<IEnumerable<NxDataPage>>("qDataPages");
    }

    /// <summary>
    /// Same request shape as GetListObjectData under the method name GetHyperCubeData. The path
    /// names the hypercube definition inside this object's properties.
    /// </summary>
    public IEnumerable<NxDataPage> GetHyperCubeData([QixName("qPath")]string path, [QixName("qPages")]IEnumerable<NxPage> pages)
    { return GarvovexConnection.AwaitResponse(GetHyperCubeDataAsync(path, pages), "GetHyperCubeData", Session.CancellationToken); }

    public Task<IEnumerable<NxDataPage>> GetHyperCubeDataAsync([QixName("qPath")]string path, [QixName("qPages")]IEnumerable<NxPage> pages)
    { return GetHyperCubeDataAsync(null, path, pages); }

    public Task<IEnumerable<NxDataPage>> GetHyperCubeDataAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qPages")]IEnumerable<NxPage> pages)
    { 
      return GetHyperCubeDataAsync<IEnumerable<NxDataPage>>(asyncHandle, OnGetHyperCubeDataAsync, path, pages);
    }

    public Task<T> GetHyperCubeDataAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qPages")]IEnumerable<NxPage> pages)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "GetHyperCubeData", null, path, pages),
        onResult);
    }

    protected virtual IEnumerable<NxDataPage> OnGetHyperCubeDataAsync(Response response)
    {
      return response.Result<IEnumerable<NxDataPage>>("qDataPages");
    }

    /// <summary>
    /// Adds a zoom factor and a reduction mode, which are sent after path and pages in that order.
    /// The reply still decodes as plain NxDataPage items.
    /// </summary>
    public IEnumerable<NxDataPage> GetHyperCubeReducedData([QixName("qPath")]string path, [QixName("qPages")]IEnumerable<NxPage> pages,
      [QixName("qZoomFactor")]int zoomFactor, [QixName("qReductionMode")]NxDataReductionMode reductionMode)
    { return GarvovexConnection.AwaitResponse(GetHyperCubeReducedDataAsync(path, pages, zoomFactor, reductionMode), "GetHyperCubeReducedData", Session.CancellationToken); }

    public Task<IEnumerable<NxDataPage>> GetHyperCubeReducedDataAsync([QixName("qPath")]string path, [QixName("qPages")]IEnumerable<NxPage> pages,
      [QixName("qZoomFactor")]int zoomFactor, [QixName("qReductionMode")]NxDataReductionMode reductionMode)
    { return GetHyperCubeReducedDataAsync(null, path, pages, zoomFactor, reductionMode); }

    public Task<IEnumerable<NxDataPage>> GetHyperCubeReducedDataAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qPages")]IEnumerable<NxPage> pages,
      [QixName("qZoomFactor")]int zoomFactor, [QixName("qReductionMode")]NxDataReductionMode reductionMode)
    { 
      return GetHyperCubeReducedDataAsync<IEnumerable<NxDataPage>>(asyncHandle, OnGetHyperCubeReducedDataAsync, path, pages,
        zoomFactor, reductionMode);
    }

    public Task<T> GetHyperCubeReducedDataAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qPages")]IEnumerable<NxPage> pages,
      [QixName("qZoomFactor")]int zoomFactor, [QixName("qReductionMode")]NxDataReductionMode reductionMode)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "GetHyperCubeReducedData", null, path, pages,
        zoomFactor, reductionMode),
        onResult);
    }

    /// <summary>
    /// Reads the same qDataPages field as the unreduced call. A change to the page type must be
    /// made here and in OnGetHyperCubeDataAsync separately.
    /// </summary>
    protected virtual IEnumerable<NxDataPage> OnGetHyperCubeReducedDataAsync(Response response)
    {
      return response.Result<IEnumerable<NxDataPage>>("qDataPages");
    }

    /// <summary>
    /// Same request shape as GetHyperCubeData, but the decoder below reads qDataPages as
    /// NxPivotPage items instead of NxDataPage.
    /// </summary>
    public IEnumerable<NxPivotPage> GetHyperCubePivotData([QixName("qPath")]string path, [QixName("qPages")]IEnumerable<NxPage> pages)
    { return GarvovexConnection.AwaitResponse(GetHyperCubePivotDataAsync(path, pages), "GetHyperCubePivotData", Session.CancellationToken); }

    public Task<IEnumerable<NxPivotPage>> GetHyperCubePivotDataAsync([QixName("qPath")]string path, [QixName("qPages")]IEnumerable<NxPage> pages)
    { return GetHyperCubePivotDataAsync(null, path, pages); }

    public Task<IEnumerable<NxPivotPage>> GetHyperCubePivotDataAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qPages")]IEnumerable<NxPage> pages)
    { 
      return GetHyperCubePivotDataAsync<IEnumerable<NxPivotPage>>(asyncHandle, OnGetHyperCubePivotDataAsync, path, pages);
    }

    public Task<T> GetHyperCubePivotDataAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qPages")]IEnumerable<NxPage> pages)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "GetHyperCubePivotData", null, path, pages),
        onResult);
    }

    protected virtual IEnumerable<NxPivotPage> OnGetHyperCubePivotDataAsync(Response response)
    {
      return response.Result<IEnumerable<NxPivotPage>>("qDataPages");
    }

    /// <summary>
    /// maxNbrCells defaults to 10000 at every level of this chain. The generic form decides how
    /// that value is sent.
    /// </summary>
    public IEnumerable<NxStackPage> GetHyperCubeStackData([QixName("qPath")]string path, [QixName("qPages")]IEnumerable<NxPage> pages,
      [QixName("qMaxNbrCells")]int maxNbrCells = 10000)
    { return GarvovexConnection.AwaitResponse(GetHyperCubeStackDataAsync(path, pages, maxNbrCells), "GetHyperCubeStackData", Session.CancellationToken); }

    public Task<IEnumerable<NxStackPage>> GetHyperCubeStackDataAsync([QixName("qPath")]string path, [QixName("qPages")]IEnumerable<NxPage> pages,
      [QixName("qMaxNbrCells")]int maxNbrCells = 10000)
    { return GetHyperCubeStackDataAsync(null, path, pages, maxNbrCells); }

    public Task<IEnumerable<NxStackPage>> GetHyperCubeStackDataAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qPages")]IEnumerable<NxPage> pages,
      [QixName("qMaxNbrCells")]int maxNbrCells = 10000)
    { 
      return GetHyperCubeStackDataAsync<IEnumerable<NxStackPage>>(asyncHandle, OnGetHyperCubeStackDataAsync, path, pages, maxNbrCells);
    }

    public Task<T> GetHyperCubeStackDataAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qPages")]IEnumerable<NxPage> pages,
      [QixName("qMaxNbrCells")]int maxNbrCells = 10000)
    { 
      // The value is boxed into an object so that null can take its place in the Request when the
      // default is used.
      object qMaxNbrCells = maxNbrCells;
      // The default 10000 becomes null before sending, so the Request gets null in the
      // qMaxNbrCells slot. An explicit 10000 cannot be told apart from the default and is also
      // sent as null, while 5000 goes out as the number 5000.
      if (maxNbrCells == 10000)
        qMaxNbrCells = null;
      
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "GetHyperCubeStackData", null, path, pages,
        qMaxNbrCells),
        onResult);
    }

    protected virtual IEnumerable<NxStackPage> OnGetHyperCubeStackDataAsync(Response response)
    {
      return response.Result<IEnumerable<NxStackPage>>("qDataPages");
    }

    /// <summary>
    /// Returns one result object rather than a list of pages. reverseSort defaults to false and is
    /// sent as a value, unlike the defaults that ExportData and GetHyperCubeStackData turn into
    /// null.
    /// </summary>
    public GetHyperCubeContinuousDataResult GetHyperCubeContinuousData([QixName("qPath")]string path,
      [QixName("qOptions")]NxContinuousDataOptions options,
      [QixName("qReverseSort")]bool reverseSort = false)
    { return GarvovexConnection.AwaitResponse(GetHyperCubeContinuousDataAsync(path, options, reverseSort), "GetHyperCubeContinuousData", Session.CancellationToken); }

    public Task<GetHyperCubeContinuousDataResult> GetHyperCubeContinuousDataAsync([QixName("qPath")]string path,
      [QixName("qOptions")]NxContinuousDataOptions options,
      [QixName("qReverseSort")]bool reverseSort = false)
    { return GetHyperCubeContinuousDataAsync(null, path, options, reverseSort); }

    public Task<GetHyperCubeContinuousDataResult> GetHyperCubeContinuousDataAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path,
      [QixName("qOptions")]NxContinuousDataOptions options,
      [QixName("qReverseSort")]bool reverseSort = false)
    { 
      return GetHyperCubeContinuousDataAsync<GetHyperCubeContinuousDataResult>(asyncHandle, OnGetHyperCubeContinuousDataAsync, path, options, reverseSort);
    }

    public Task<T> GetHyperCubeContinuousDataAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qOptions")]NxContinuousDataOptions options,
      [QixName("qReverseSort")]bool reverseSort = false)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "GetHyperCubeContinuousData", null, path, options,
        reverseSort),
        onResult);
    }

    /// <summary>
    /// Decodes the entire "result" entry with Value, so the result type receives the whole reply
    /// object instead of one named field.
    /// </summary>
    protected virtual GetHyperCubeContinuousDataResult OnGetHyperCubeContinuousDataAsync(Response response)
    {
      return response.Value<GetHyperCubeContinuousDataResult>("result");
    }

    /// <summary>
    /// nodeOptions defaults to null and is placed in the Request as null. The reply decoder reads
    /// qNodes instead of qDataPages.
    /// </summary>
    public IEnumerable<NxTreeNode> GetHyperCubeTreeData([QixName("qPath")]string path,
      [QixName("qNodeOptions")]NxTreeDataOption nodeOptions = null)
    { return GarvovexConnection.AwaitResponse(GetHyperCubeTreeDataAsync(path, nodeOptions), "GetHyperCubeTreeData", Session.CancellationToken); }

    public Task<IEnumerable<NxTreeNode>> GetHyperCubeTreeDataAsync([QixName("qPath")]string path,
      [QixName("qNodeOptions")]NxTreeDataOption nodeOptions = null)
    { return GetHyperCubeTreeDataAsync(null, path, nodeOptions); }

    public Task<IEnumerable<NxTreeNode>> GetHyperCubeTreeDataAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path,
      [QixName("qNodeOptions")]NxTreeDataOption nodeOptions = null)
    { 
      return GetHyperCubeTreeDataAsync<IEnumerable<NxTreeNode>>(asyncHandle, OnGetHyperCubeTreeDataAsync, path, nodeOptions);
    }

    public Task<T> GetHyperCubeTreeDataAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qNodeOptions")]NxTreeDataOption nodeOptions = null)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "GetHyperCubeTreeData", null, path, nodeOptions),
        onResult);
    }

    protected virtual IEnumerable<NxTreeNode> OnGetHyperCubeTreeDataAsync(Response response)
    {
      return response.Result<IEnumerable<NxTreeNode>>("qNodes");
    }

    /// <summary>
    /// All seven arguments are required and go out in declaration order. queryLevel and
    /// binningMethod are plain ints passed through unchanged.
    /// </summary>
    public IEnumerable<NxDataPage> GetHyperCubeBinnedData([QixName("qPath")]string path, [QixName("qPages")]IEnumerable<NxPage> pages,
      [QixName("qViewport")]NxViewPort viewport, [QixName("qDataRanges")]IEnumerable<NxDataAreaPage> dataRanges, [QixName("qMaxNbrCells")]int maxNbrCells,
      [QixName("qQueryLevel")]int queryLevel, [QixName("qBinningMethod")]int binningMethod)
    { return GarvovexConnection.AwaitResponse(GetHyperCubeBinnedDataAsync(path, pages, viewport, dataRanges, maxNbrCells, queryLevel, binningMethod), "GetHyperCubeBinnedData", Session.CancellationToken); }

    public Task<IEnumerable<NxDataPage>> GetHyperCubeBinnedDataAsync([QixName("qPath")]string path, [QixName("qPages")]IEnumerable<NxPage> pages,
      [QixName("qViewport")]NxViewPort viewport, [QixName("qDataRanges")]IEnumerable<NxDataAreaPage> dataRanges, [QixName("qMaxNbrCells")]int maxNbrCells,
      [QixName("qQueryLevel")]int queryLevel, [QixName("qBinningMethod")]int binningMethod)
    { return GetHyperCubeBinnedDataAsync(null, path, pages, viewport, dataRanges, maxNbrCells, queryLevel, binningMethod); }

    public Task<IEnumerable<NxDataPage>> GetHyperCubeBinnedDataAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qPages")]IEnumerable<NxPage> pages,
      [QixName("qViewport")]NxViewPort viewport, [QixName("qDataRanges")]IEnumerable<NxDataAreaPage> dataRanges, [QixName("qMaxNbrCells")]int maxNbrCells,
      [QixName("qQueryLevel")]int queryLevel, [QixName("qBinningMethod")]int binningMethod)
    { 
      return GetHyperCubeBinnedDataAsync<IEnumerable<NxDataPage>>(asyncHandle, OnGetHyperCubeBinnedDataAsync, path, pages, viewport, dataRanges, maxNbrCells,
        queryLevel, binningMethod);
    }

    public Task<T> GetHyperCubeBinnedDataAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qPages")]IEnumerable<NxPage> pages,
      [QixName("qViewport")]NxViewPort viewport,[QixName("qDataRanges")]IEnumerable<NxDataAreaPage> dataRanges,[QixName("qMaxNbrCells")]int maxNbrCells,
      [QixName("qQueryLevel")]int queryLevel,[QixName("qBinningMethod")]int binningMethod)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "GetHyperCubeBinnedData", null, path, pages,
        viewport, dataRanges, maxNbrCells,
        queryLevel, binningMethod),
        onResult);
    }

    protected virtual IEnumerable<NxDataPage> OnGetHyperCubeBinnedDataAsync(Response response)
    {
      return response.Result<IEnumerable<NxDataPage>>("qDataPages");
    }

    /// <summary>
    /// No result is decoded, so the generic form is skipped and the SendAsync overload without a
    /// decoder is used. softPatch defaults to false and is sent as a value.
    /// </summary>
    public void ApplyPatches([QixName("qPatches")]IEnumerable<NxPatch> patches,[QixName("qSoftPatch")]bool softPatch = false)
    { GarvovexConnection.AwaitResponse(ApplyPatchesAsync(patches, softPatch), "ApplyPatches", Session.CancellationToken); }

    public Task ApplyPatchesAsync([QixName("qPatches")]IEnumerable<NxPatch> patches,[QixName("qSoftPatch")]bool softPatch = false)
    { return ApplyPatchesAsync(null, patches, softPatch); }

    public Task ApplyPatchesAsync(AsyncHandle asyncHandle, [QixName("qPatches")]IEnumerable<NxPatch> patches,
      [QixName("qSoftPatch")]bool softPatch = false)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "ApplyPatches", null, patches, softPatch));
    }

    /// <summary>
    /// Sends only the object handle and the method name. The Request gets no argument values.
    /// </summary>
    public void ClearSoftPatches()
    { GarvovexConnection.AwaitResponse(ClearSoftPatchesAsync(), "ClearSoftPatches", Session.CancellationToken); }

    public Task ClearSoftPatchesAsync()
    { return ClearSoftPatchesAsync(null); }

    public Task ClearSoftPatchesAsync(AsyncHandle asyncHandle)
    { 
      return Session.SendAsync(
          new Request(asyncHandle, Handle, "ClearSoftPatches", null));
    }

    /// <summary>
    /// Sends prop to the server only. This method does not update the cached Properties, so
    /// DefCount, IndexOfDefPath and the other cache readers keep the old values until something
    /// reloads them.
    /// </summary>
    public void SetProperties([QixName("qProp")]GenericObjectProperties prop)
    { GarvovexConnection.AwaitResponse(SetPropertiesAsync(prop), "SetProperties", Session.CancellationToken); }

    public Task SetPropertiesAsync([QixName("qProp")]GenericObjectProperties prop)
    { return SetPropertiesAsync(null, prop); }

    public Task SetPropertiesAsync(AsyncHandle asyncHandle, [QixName("qProp")]GenericObjectProperties prop)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "SetProperties", null, prop));
    }

    public GenericObjectProperties GetProperties()
    { return GarvovexConnection.AwaitResponse(GetPropertiesAsync(), "GetProperties", Session.CancellationToken); }

    public Task<GenericObjectProperties> GetPropertiesAsync()
    { return GetPropertiesAsync(null); }

    public Task<GenericObjectProperties> GetPropertiesAsync(AsyncHandle asyncHandle)
    { 
      return GetPropertiesAsync<GenericObjectProperties>(asyncHandle, OnGetPropertiesAsync);
    }

    /// <summary>
    /// Reads qProp. This method is also returned by GetPropertiesCallback, so overriding it changes
    /// both this call and the base class's properties decoding.
    /// </summary>
    protected virtual GenericObjectProperties OnGetPropertiesAsync(Response response)
    {
      return response.Result<GenericObjectProperties>("qProp");
    }

    /// <summary>
    /// Same reply field as GetProperties, but decoded by its own overridable method, so the two can
    /// be customized independently.
    /// </summary>
    public GenericObjectProperties GetEffectiveProperties()
    { return GarvovexConnection.AwaitResponse(GetEffectivePropertiesAsync(), "GetEffectiveProperties", Session.CancellationToken); }

    public Task<GenericObjectProperties> GetEffectivePropertiesAsync()
    { return GetEffectivePropertiesAsync(null); }

    public Task<GenericObjectProperties> GetEffectivePropertiesAsync(AsyncHandle asyncHandle)
    { 
      return GetEffectivePropertiesAsync<GenericObjectProperties>(asyncHandle, OnGetEffectivePropertiesAsync);
    }

    public Task<T> GetEffectivePropertiesAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "GetEffectiveProperties", null),
        onResult);
    }

    protected virtual GenericObjectProperties OnGetEffectivePropertiesAsync(Response response)
    {
      return response.Result<GenericObjectProperties>("qProp");
    }

    /// <summary>
    /// Sends a whole property tree entry in one request. As with SetProperties, the cached
    /// Properties are not touched here.
    /// </summary>
    public void SetFullPropertyTree([QixName("qPropEntry")]GenericObjectEntry propEntry)
    { GarvovexConnection.AwaitResponse(SetFullPropertyTreeAsync(propEntry), "SetFullPropertyTree", Session.CancellationToken); }

    public Task SetFullPropertyTreeAsync([QixName("qPropEntry")]GenericObjectEntry propEntry)
    { return SetFullPropertyTreeAsync(null, propEntry); }

    public Task SetFullPropertyTreeAsync(AsyncHandle asyncHandle, [QixName("qPropEntry")]GenericObjectEntry propEntry)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "SetFullPropertyTree", null, propEntry));
    }

    public GenericObjectEntry GetFullPropertyTree()
    { return GarvovexConnection.AwaitResponse(GetFullPropertyTreeAsync(), "GetFullPropertyTree", Session.CancellationToken); }

    public Task<GenericObjectEntry> GetFullPropertyTreeAsync()
    { return GetFullPropertyTreeAsync(null); }

    public Task<GenericObjectEntry> GetFullPropertyTreeAsync(AsyncHandle asyncHandle)
    { 
      return GetFullPropertyTreeAsync<GenericObjectEntry>(asyncHandle, OnGetFullPropertyTreeAsync);
    }

    public Task<T> GetFullPropertyTreeAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "GetFullPropertyTree", null),
        onResult);
    }

    /// <summary>
    /// Reads qPropEntry, the same wire name that SetFullPropertyTree uses for its argument.
    /// </summary>
    protected virtual GenericObjectEntry OnGetFullPropertyTreeAsync(Response response)
    {
      return response.Result<GenericObjectEntry>("qPropEntry");
    }

    /// <summary>
    /// Asks the server each time, unlike the Info property at the end of the class, which reads the
    /// cached Layout.
    /// </summary>
    public NxInfo GetInfo()
    { return GarvovexConnection.AwaitResponse(GetInfoAsync(), "GetInfo", Session.CancellationToken); }

    public Task<NxInfo> GetInfoAsync()
    { return GetInfoAsync(null); }

    public Task<NxInfo> GetInfoAsync(AsyncHandle asyncHandle)
    { 
      return GetInfoAsync<NxInfo>(asyncHandle, OnGetInfoAsync);
    }

    public Task<T> GetInfoAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "GetInfo", null),
        onResult);
    }

    protected virtual NxInfo OnGetInfoAsync(Response response)
    {
      return response.Result<NxInfo>("qInfo");
    }

    /// <summary>
    /// colIndices defaults to null and is sent as null. Lock and Unlock below handle this argument
    /// the same way.
    /// </summary>
    public void ClearSelections([QixName("qPath")]string path,
      [QixName("qColIndices")]IEnumerable<int> colIndices = null)
    { GarvovexConnection.AwaitResponse(ClearSelectionsAsync(path, colIndices), "ClearSelections", Session.CancellationToken); }

    public Task ClearSelectionsAsync([QixName("qPath")]string path,
      [QixName("qColIndices")]IEnumerable<int> colIndices = null)
    { return ClearSelectionsAsync(null, path, colIndices); }

    public Task ClearSelectionsAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path,
      [QixName("qColIndices")]IEnumerable<int> colIndices = null)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "ClearSelections", null, path, colIndices));
    }

    /// <summary>
    /// The defaults are EXPORT_ALL and serveOnce false. The generic form below turns both defaults
    /// into null before sending.
    /// </summary>
    public ExportDataResult ExportData([QixName("qFileType")]NxExportFileType fileType,[QixName("qPath")]string path = null,
      [QixName("qFileName")]string fileName = null, [QixName("qExportState")]NxExportState exportState = NxExportState.EXPORT_ALL,
      [QixName("qServeOnce")]bool serveOnce = false)
    { return GarvovexConnection.AwaitResponse(ExportDataAsync(fileType, path, fileName, exportState, serveOnce), "ExportData", Session.CancellationToken); }

    public Task<ExportDataResult> ExportDataAsync([QixName("qFileType")]NxExportFileType fileType,[QixName("qPath")]string path = null,
      [QixName("qFileName")]string fileName = null, [QixName("qExportState")]NxExportState exportState = NxExportState.EXPORT_ALL,
      [QixName("qServeOnce")]bool serveOnce = false)
    { return ExportDataAsync(null, fileType, path, fileName, exportState, serveOnce); }

    public Task<ExportDataResult> ExportDataAsync(AsyncHandle asyncHandle, [QixName("qFileType")]NxExportFileType fileType,[QixName("qPath")]string path = null,
      [QixName("qFileName")]string fileName = null, [QixName("qExportState")]NxExportState exportState = NxExportState.EXPORT_ALL,
      [QixName("qServeOnce")]bool serveOnce = false)
    { 
      return ExportDataAsync<ExportDataResult>(asyncHandle, OnExportDataAsync, fileType, path, fileName, exportState, serveOnce);
    }

    public Task<T> ExportDataAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qFileType")]NxExportFileType fileType,[QixName("qPath")]string path = null,
      [QixName("qFileName")]string fileName = null,[QixName("qExportState")]NxExportState exportState = NxExportState.EXPORT_ALL,
      [QixName("qServeOnce")]bool serveOnce = false)
    { 
      // Five names for the five values in the Request, in the same order. ExportData is one of the
      // few calls that passes names instead of null.
      var parameterNames = new[] { "qFileType", "qPath", "qFileName", "qExportState", "qServeOnce" };
      // For example, ExportData(fileType, "/qHyperCubeDef") sends fileType, the path, a null file
      // name, and null for both export state and serve-once. Passing serveOnce true sends true,
      // and any state other than EXPORT_ALL is sent as that value.
      object qExportState = exportState;
      if (exportState == NxExportState.EXPORT_ALL)
        qExportState = null;
      
      object qServeOnce = serveOnce;
      if (!serveOnce)
        qServeOnce = null;
      
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "ExportData", parameterNames, fileType, path,
        fileName, qExportState, qServeOnce),
        onResult);
    }

    /// <summary>
    /// Like the continuous-data decoder, this reads the whole "result" entry through Value rather
    /// than a single named field.
    /// </summary>
    protected virtual ExportDataResult OnExportDataAsync(Response response)
    {
      return response.Value<ExportDataResult>("result");
    }

    /// <summary>
    /// toggleMode is required, and softLock defaults to false. Both go out as values after path and
    /// the integer values. The reply's qSuccess becomes the returned bool.
    /// </summary>
    public bool SelectListObjectValues([QixName("qPath")]string path, [QixName("qValues")]IEnumerable<int> values,
      [QixName("qToggleMode")]bool toggleMode,[QixName("qSoftLock")]bool softLock = false)
    { return GarvovexConnection.AwaitResponse(SelectListObjectValuesAsync(path, values, toggleMode, softLock), "SelectListObjectValues", Session.CancellationToken); }

    public Task<bool> SelectListObjectValuesAsync([QixName("qPath")]string path, [QixName("qValues")]IEnumerable<int> values,
      [QixName("qToggleMode")]bool toggleMode,[QixName("qSoftLock")]bool softLock = false)
    { return SelectListObjectValuesAsync(null, path, values, toggleMode, softLock); }

    public Task<bool> SelectListObjectValuesAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qValues")]IEnumerable<int> values,
      [QixName("qToggleMode")]bool toggleMode, [QixName("qSoftLock")]bool softLock = false)
    { 
      return SelectListObjectValuesAsync<bool>(asyncHandle, OnSelectListObjectValuesAsync, path, values, toggleMode, softLock);
    }

    public Task<T> SelectListObjectValuesAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qValues")]IEnumerable<int> values,
      [QixName("qToggleMode")]bool toggleMode,[QixName("qSoftLock")]bool softLock = false)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "SelectListObjectValues", null, path, values,
        toggleMode, softLock),
        onResult);
    }

    protected virtual bool OnSelectListObjectValuesAsync(Response response)
    {
      return response.Result<bool>("qSuccess");
    }

    /// <summary>
    /// This call and the next three select calls (Excluded, Alternative, All) differ only in method
    /// name. Each sends path and softLock and returns qSuccess through its own overridable decoder.
    /// </summary>
    public bool SelectListObjectPossible([QixName("qPath")]string path,
      [QixName("qSoftLock")]bool softLock = false)
    { return GarvovexConnection.AwaitResponse(SelectListObjectPossibleAsync(path, softLock), "SelectListObjectPossible", Session.CancellationToken); }

    public Task<bool> SelectListObjectPossibleAsync([QixName("qPath")]string path,
      [QixName("qSoftLock")]bool softLock = false)
    { return SelectListObjectPossibleAsync(null, path, softLock); }

    public Task<bool> SelectListObjectPossibleAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path,
      [QixName("qSoftLock")]bool softLock = false)
    { 
      return SelectListObjectPossibleAsync<bool>(asyncHandle, OnSelectListObjectPossibleAsync, path, softLock);
    }

    public Task<T> SelectListObjectPossibleAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qSoftLock")]bool softLock = false)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "SelectListObjectPossible", null, path, softLock),
        onResult);
    }

    protected virtual bool OnSelectListObjectPossibleAsync(Response response)
    {
      return response.Result<bool>("qSuccess");
    }

    public bool SelectListObjectExcluded([QixName("qPath")]string path,
      [QixName("qSoftLock")]bool softLock = false)
    { return GarvovexConnection.AwaitResponse(SelectListObjectExcludedAsync(path, softLock), "SelectListObjectExcluded", Session.CancellationToken); }

    public Task<bool> SelectListObjectExcludedAsync([QixName("qPath")]string path,
      [QixName("qSoftLock")]bool softLock = false)
    { return SelectListObjectExcludedAsync(null, path, softLock); }

    public Task<bool> SelectListObjectExcludedAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path,
      [QixName("qSoftLock")]bool softLock = false)
    { 
      return SelectListObjectExcludedAsync<bool>(asyncHandle, OnSelectListObjectExcludedAsync, path, softLock);
    }

    public Task<T> SelectListObjectExcludedAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qSoftLock")]bool softLock = false)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "SelectListObjectExcluded", null, path, softLock),
        onResult);
    }

    protected virtual bool OnSelectListObjectExcludedAsync(Response response)
    {
      return response.Result<bool>("qSuccess");
    }

    public bool SelectListObjectAlternative([QixName("qPath")]string path,
      [QixName("qSoftLock")]bool softLock = false)
    { return GarvovexConnection.AwaitResponse(SelectListObjectAlternativeAsync(path, softLock), "SelectListObjectAlternative", Session.CancellationToken); }

    public Task<bool> SelectListObjectAlternativeAsync([QixName("qPath")]string path,
      [QixName("qSoftLock")]bool softLock = false)
    { return SelectListObjectAlternativeAsync(null, path, softLock); }

    public Task<bool> SelectListObjectAlternativeAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path,
      [QixName("qSoftLock")]bool softLock = false)
    { 
      return SelectListObjectAlternativeAsync<bool>(asyncHandle, OnSelectListObjectAlternativeAsync, path, softLock);
    }

    public Task<T> SelectListObjectAlternativeAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qSoftLock")]bool softLock = false)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "SelectListObjectAlternative", null, path, softLock),
        onResult);
    }

    protected virtual bool OnSelectListObjectAlternativeAsync(Response response)
    {
      return response.Result<bool>("qSuccess");
    }

    public bool SelectListObjectAll([QixName("qPath")]string path,
      [QixName("qSoftLock")]bool softLock = false)
    { return GarvovexConnection.AwaitResponse(SelectListObjectAllAsync(path, softLock), "SelectListObjectAll", Session.CancellationToken); }

    public Task<bool> SelectListObjectAllAsync([QixName("qPath")]string path,
      [QixName("qSoftLock")]bool softLock = false)
    { return SelectListObjectAllAsync(null, path, softLock); }

    public Task<bool> SelectListObjectAllAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path,
      [QixName("qSoftLock")]bool softLock = false)
    { 
      return SelectListObjectAllAsync<bool>(asyncHandle, OnSelectListObjectAllAsync, path, softLock);
    }

    public Task<T> SelectListObjectAllAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qSoftLock")]bool softLock = false)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "SelectListObjectAll", null, path, softLock),
        onResult);
    }

    protected virtual bool OnSelectListObjectAllAsync(Response response)
    {
      return response.Result<bool>("qSuccess");
    }

    /// <summary>
    /// Sends path, ranges and softLock in that order. ranges is passed as the caller's enumerable
    /// without being copied or checked here.
    /// </summary>
    public bool SelectListObjectContinuousRange([QixName("qPath")]string path, [QixName("qRanges")]IEnumerable<Range> ranges,
      [QixName("qSoftLock")]bool softLock = false)
    { return GarvovexConnection.AwaitResponse(SelectListObjectContinuousRangeAsync(path, ranges, softLock), "SelectListObjectContinuousRange", Session.CancellationToken); }

    public Task<bool> SelectListObjectContinuousRangeAsync([QixName("qPath")]string path, [QixName("qRanges")]IEnumerable<Range> ranges,
      [QixName("qSoftLock")]bool softLock = false)
    { return SelectListObjectContinuousRangeAsync(null, path, ranges, softLock); }

    public Task<bool> SelectListObjectContinuousRangeAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qRanges")]IEnumerable<Range> ranges,
      [QixName("qSoftLock")]bool softLock = false)
    { 
      return SelectListObjectContinuousRangeAsync<bool>(asyncHandle, OnSelectListObjectContinuousRangeAsync, path, ranges, softLock);
    }

    public Task<T> SelectListObjectContinuousRangeAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qRanges")]IEnumerable<Range> ranges,
      [QixName("qSoftLock")]bool softLock = false)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "SelectListObjectContinuousRange", null, path, ranges,
        softLock),
        onResult);
    }

    protected virtual bool OnSelectListObjectContinuousRangeAsync(Response response)
    {
      return response.Result<bool>("qSuccess");
    }

    /// <summary>
    /// Returns qSuccess. The matching Abort and Accept calls below return nothing and take the same
    /// path as their first argument.
    /// </summary>
    public bool SearchListObjectFor([QixName("qPath")]string path, [QixName("qMatch")]string match)
    { return GarvovexConnection.AwaitResponse(SearchListObjectForAsync(path, match), "SearchListObjectFor", Session.CancellationToken); }

    public Task<bool> SearchListObjectForAsync([QixName("qPath")]string path, [QixName("qMatch")]string match)
    { return SearchListObjectForAsync(null, path, match); }

    public Task<bool> SearchListObjectForAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path,
      [QixName("qMatch")]string match)
    { 
      return SearchListObjectForAsync<bool>(asyncHandle, OnSearchListObjectForAsync, path, match);
    }

    public Task<T> SearchListObjectForAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qMatch")]string match)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "SearchListObjectFor", null, path, match),
        onResult);
    }

    protected virtual bool OnSearchListObjectForAsync(Response response)
    {
      return response.Result<bool>("qSuccess");
    }

    public void AbortListObjectSearch([QixName("qPath")]string path)
    { GarvovexConnection.AwaitResponse(AbortListObjectSearchAsync(path), "AbortListObjectSearch", Session.CancellationToken); }

    public Task AbortListObjectSearchAsync([QixName("qPath")]string path)
    { return AbortListObjectSearchAsync(null, path); }

    public Task AbortListObjectSearchAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "AbortListObjectSearch", null, path));
    }

    /// <summary>
    /// toggleMode is required, and softLock defaults to false. No result is decoded.
    /// </summary>
    public void AcceptListObjectSearch([QixName("qPath")]string path, [QixName("qToggleMode")]bool toggleMode,
      [QixName("qSoftLock")]bool softLock = false)
    { GarvovexConnection.AwaitResponse(AcceptListObjectSearchAsync(path, toggleMode, softLock), "AcceptListObjectSearch", Session.CancellationToken); }

    public Task AcceptListObjectSearchAsync([QixName("qPath")]string path, [QixName("qToggleMode")]bool toggleMode,
      [QixName("qSoftLock")]bool softLock = false)
    { return AcceptListObjectSearchAsync(null, path, toggleMode, softLock); }

    public Task AcceptListObjectSearchAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qToggleMode")]bool toggleMode,
      [QixName("qSoftLock")]bool softLock = false)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "AcceptListObjectSearch", null, path, toggleMode, softLock));
    }

    /// <summary>
    /// This and ExpandTop, CollapseLeft and CollapseTop send the same four required values, path,
    /// row, col and all, and differ only in method name. None of them decodes a result.
    /// </summary>
    public void ExpandLeft([QixName("qPath")]string path, [QixName("qRow")]int row,
      [QixName("qCol")]int col, [QixName("qAll")]bool all)
    { GarvovexConnection.AwaitResponse(ExpandLeftAsync(path, row, col, all), "ExpandLeft", Session.CancellationToken); }

    public Task ExpandLeftAsync([QixName("qPath")]string path, [QixName("qRow")]int row,
      [QixName("qCol")]int col, [QixName("qAll")]bool all)
    { return ExpandLeftAsync(null, path, row, col, all); }

    public Task ExpandLeftAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qRow")]int row,
      [QixName("qCol")]int col, [QixName("qAll")]bool all)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "ExpandLeft", null, path, row, col, all));
    }

    public void ExpandTop([QixName("qPath")]string path, [QixName("qRow")]int row,
      [QixName("qCol")]int col, [QixName("qAll")]bool all)
    { GarvovexConnection.AwaitResponse(ExpandTopAsync(path, row, col, all), "ExpandTop", Session.CancellationToken); }

    public Task ExpandTopAsync([QixName("qPath")]string path, [QixName("qRow")]int row,
      [QixName("qCol")]int col, [QixName("qAll")]bool all)
    { return ExpandTopAsync(null, path, row, col, all); }

    public Task ExpandTopAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qRow")]int row,
      [QixName("qCol")]int col, [QixName("qAll")]bool all)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "ExpandTop", null, path, row, col, all));
    }

    public void CollapseLeft([QixName("qPath")]string path, [QixName("qRow")]int row,
      [QixName("qCol")]int col, [QixName("qAll")]bool all)
    { GarvovexConnection.AwaitResponse(CollapseLeftAsync(path, row, col, all), "CollapseLeft", Session.CancellationToken); }

    public Task CollapseLeftAsync([QixName("qPath")]string path, [QixName("qRow")]int row,
      [QixName("qCol")]int col, [QixName("qAll")]bool all)
    { return CollapseLeftAsync(null, path, row, col, all); }

    public Task CollapseLeftAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qRow")]int row,
      [QixName("qCol")]int col, [QixName("qAll")]bool all)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "CollapseLeft", null, path, row, col, all));
    }

    public void CollapseTop([QixName("qPath")]string path, [QixName("qRow")]int row,
      [QixName("qCol")]int col, [QixName("qAll")]bool all)
    { GarvovexConnection.AwaitResponse(CollapseTopAsync(path, row, col, all), "CollapseTop", Session.CancellationToken); }

    public Task CollapseTopAsync([QixName("qPath")]string path, [QixName("qRow")]int row,
      [QixName("qCol")]int col, [QixName("qAll")]bool all)
    { return CollapseTopAsync(null, path, row, col, all); }

    public Task CollapseTopAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qRow")]int row,
      [QixName("qCol")]int col, [QixName("qAll")]bool all)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "CollapseTop", null, path, row, col, all));
    }

    /// <summary>
    /// DrillUp and StepCycle both send path, dimNo and nbrSteps in that order, and neither decodes
    /// a result.
    /// </summary>
    public void DrillUp([QixName("qPath")]string path, [QixName("qDimNo")]int dimNo,
      [QixName("qNbrSteps")]int nbrSteps)
    { GarvovexConnection.AwaitResponse(DrillUpAsync(path, dimNo, nbrSteps), "DrillUp", Session.CancellationToken); }

    public Task DrillUpAsync([QixName("qPath")]string path, [QixName("qDimNo")]int dimNo,
      [QixName("qNbrSteps")]int nbrSteps)
    { return DrillUpAsync(null, path, dimNo, nbrSteps); }

    public Task DrillUpAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qDimNo")]int dimNo,
      [QixName("qNbrSteps")]int nbrSteps)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "DrillUp", null, path, dimNo, nbrSteps));
    }

    /// <summary>
    /// path is required. A null colIndices is placed in the Request as null, the same as in Unlock.
    /// </summary>
    public void Lock([QixName("qPath")]string path, [QixName("qColIndices")]IEnumerable<int> colIndices = null)
    { GarvovexConnection.AwaitResponse(LockAsync(path, colIndices), "Lock", Session.CancellationToken); }

    public Task LockAsync([QixName("qPath")]string path, [QixName("qColIndices")]IEnumerable<int> colIndices = null)
    { return LockAsync(null, path, colIndices); }

    public Task LockAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path,
      [QixName("qColIndices")]IEnumerable<int> colIndices = null)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "Lock", null, path, colIndices));
    }

    public void Unlock([QixName("qPath")]string path,
      [QixName("qColIndices")]IEnumerable<int> colIndices = null)
    { GarvovexConnection.AwaitResponse(UnlockAsync(path, colIndices), "Unlock", Session.CancellationToken); }

    public Task UnlockAsync([QixName("qPath")]string path,
      [QixName("qColIndices")]IEnumerable<int> colIndices = null)
    { return UnlockAsync(null, path, colIndices); }

    public Task UnlockAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path,
      [QixName("qColIndices")]IEnumerable<int> colIndices = null)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "Unlock", null, path, colIndices));
    }

    public void StepCycle([QixName("qPath")]string path, [QixName("qDimNo")]int dimNo,
      [QixName("qNbrSteps")]int nbrSteps)
    { GarvovexConnection.AwaitResponse(StepCycleAsync(path, dimNo, nbrSteps), "StepCycle", Session.CancellationToken); }

    public Task StepCycleAsync([QixName("qPath")]string path, [QixName("qDimNo")]int dimNo,
      [QixName("qNbrSteps")]int nbrSteps)
    { return StepCycleAsync(null, path, dimNo, nbrSteps); }

    public Task StepCycleAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qDimNo")]int dimNo,
      [QixName("qNbrSteps")]int nbrSteps)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "StepCycle", null, path, dimNo, nbrSteps));
    }

    /// <summary>
    /// newIndex is sent after dimNo. All three arguments are required.
    /// </summary>
    public void SetActiveField([QixName("qPath")]string path, [QixName("qDimNo")]int dimNo,
      [QixName("qNewIndex")]int newIndex)
    { GarvovexConnection.AwaitResponse(SetActiveFieldAsync(path, dimNo, newIndex), "SetActiveField", Session.CancellationToken); }

    public Task SetActiveFieldAsync([QixName("qPath")]string path, [QixName("qDimNo")]int dimNo,
      [QixName("qNewIndex")]int newIndex)
    { return SetActiveFieldAsync(null, path, dimNo, newIndex); }

    public Task SetActiveFieldAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qDimNo")]int dimNo,
      [QixName("qNewIndex")]int newIndex)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "SetActiveField", null, path, dimNo, newIndex));
    }

    /// <summary>
    /// Unlike the list-object selects, this call has no softLock argument, and toggleMode is
    /// required.
    /// </summary>
    public bool SelectHyperCubeValues([QixName("qPath")]string path, [QixName("qDimNo")]int dimNo, [QixName("qValues")]IEnumerable<int> values,
      [QixName("qToggleMode")]bool toggleMode)
    { return GarvovexConnection.AwaitResponse(SelectHyperCubeValuesAsync(path, dimNo, values, toggleMode), "SelectHyperCubeValues", Session.CancellationToken); }

    public Task<bool> SelectHyperCubeValuesAsync([QixName("qPath")]string path, [QixName("qDimNo")]int dimNo, [QixName("qValues")]IEnumerable<int> values,
      [QixName("qToggleMode")]bool toggleMode)
    { return SelectHyperCubeValuesAsync(null, path, dimNo, values, toggleMode); }

    public Task<bool> SelectHyperCubeValuesAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qDimNo")]int dimNo,
      [QixName("qValues")]IEnumerable<int> values, [QixName("qToggleMode")]bool toggleMode)
    { 
      return SelectHyperCubeValuesAsync<bool>(asyncHandle, OnSelectHyperCubeValuesAsync, path, dimNo, values, toggleMode);
    }

    public Task<T> SelectHyperCubeValuesAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qDimNo")]int dimNo,
      [QixName("qValues")]IEnumerable<int> values,[QixName("qToggleMode")]bool toggleMode)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "SelectHyperCubeValues", null, path, dimNo,
        values, toggleMode),
        onResult);
    }

    protected virtual bool OnSelectHyperCubeValuesAsync(Response response)
    {
      return response.Result<bool>("qSuccess");
    }

    /// <summary>
    /// softLock and deselectOnlyOneSelected both default to false and are sent as values after the
    /// row and column indexes.
    /// </summary>
    public bool SelectHyperCubeCells([QixName("qPath")]string path, [QixName("qRowIndices")]IEnumerable<int> rowIndices,
      [QixName("qColIndices")]IEnumerable<int> colIndices, [QixName("qSoftLock")]bool softLock = false,
      [QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { return GarvovexConnection.AwaitResponse(SelectHyperCubeCellsAsync(path, rowIndices, colIndices, softLock, deselectOnlyOneSelected), "SelectHyperCubeCells", Session.CancellationToken); }

    public Task<bool> SelectHyperCubeCellsAsync([QixName("qPath")]string path, [QixName("qRowIndices")]IEnumerable<int> rowIndices,
      [QixName("qColIndices")]IEnumerable<int> colIndices, [QixName("qSoftLock")]bool softLock = false,
      [QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { return SelectHyperCubeCellsAsync(null, path, rowIndices, colIndices, softLock, deselectOnlyOneSelected); }

    public Task<bool> SelectHyperCubeCellsAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qRowIndices")]IEnumerable<int> rowIndices,
      [QixName("qColIndices")]IEnumerable<int> colIndices, [QixName("qSoftLock")]bool softLock = false,
      [QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { 
      return SelectHyperCubeCellsAsync<bool>(asyncHandle, OnSelectHyperCubeCellsAsync, path, rowIndices, colIndices, softLock, deselectOnlyOneSelected);
    }

    public Task<T> SelectHyperCubeCellsAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qRowIndices")]IEnumerable<int> rowIndices,
      [QixName("qColIndices")]IEnumerable<int> colIndices,[QixName("qSoftLock")]bool softLock = false,
      [QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "SelectHyperCubeCells", null, path, rowIndices,
        colIndices, softLock, deselectOnlyOneSelected),
        onResult);
    }

    protected virtual bool OnSelectHyperCubeCellsAsync(Response response)
    {
      return response.Result<bool>("qSuccess");
    }

    /// <summary>
    /// Sends the selection cells after the path, then the two flags that default to false. The
    /// reply's qSuccess becomes the result.
    /// </summary>
    public bool SelectPivotCells([QixName("qPath")]string path, [QixName("qSelections")]IEnumerable<NxSelectionCell> selections,
      [QixName("qSoftLock")]bool softLock = false, [QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { return GarvovexConnection.AwaitResponse(SelectPivotCellsAsync(path, selections, softLock, deselectOnlyOneSelected), "SelectPivotCells", Session.CancellationToken); }

    public Task<bool> SelectPivotCellsAsync([QixName("qPath")]string path, [QixName("qSelections")]IEnumerable<NxSelectionCell> selections,
      [QixName("qSoftLock")]bool softLock = false, [QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { return SelectPivotCellsAsync(null, path, selections, softLock, deselectOnlyOneSelected); }

    public Task<bool> SelectPivotCellsAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qSelections")]IEnumerable<NxSelectionCell> selections,
      [QixName("qSoftLock")]bool softLock = false, [QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { 
      return SelectPivotCellsAsync<bool>(asyncHandle, OnSelectPivotCellsAsync, path, selections, softLock, deselectOnlyOneSelected);
    }

    public Task<T> SelectPivotCellsAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qSelections")]IEnumerable<NxSelectionCell> selections,
      [QixName("qSoftLock")]bool softLock = false,[QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "SelectPivotCells", null, path, selections,
        softLock, deselectOnlyOneSelected),
        onResult);
    }

    protected virtual bool OnSelectPivotCellsAsync(Response response)
    {
      return response.Result<bool>("qSuccess");
    }

    public bool RangeSelectHyperCubeValues([QixName("qPath")]string path,
      [QixName("qRanges")]IEnumerable<NxRangeSelectInfo> ranges, [QixName("qColumnsToSelect")]IEnumerable<int> columnsToSelect = null,
      [QixName("qOrMode")]bool orMode = false, [QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { return GarvovexConnection.AwaitResponse(RangeSelectHyperCubeValuesAsync(path, ranges, columnsToSelect, orMode, deselectOnlyOneSelected), "RangeSelectHyperCubeValues", Session.CancellationToken); }

    public Task<bool> RangeSelectHyperCubeValuesAsync([QixName("qPath")]string path,
      [QixName("qRanges")]IEnumerable<NxRangeSelectInfo> ranges, [QixName("qColumnsToSelect")]IEnumerable<int> columnsToSelect = null,
      [QixName("qOrMode")]bool orMode = false, [QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { return RangeSelectHyperCubeValuesAsync(null, path, ranges, columnsToSelect, orMode, deselectOnlyOneSelected); }

    public Task<bool> RangeSelectHyperCubeValuesAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qRanges")]IEnumerable<NxRangeSelectInfo> ranges,
      [QixName("qColumnsToSelect")]IEnumerable<int> columnsToSelect = null, [QixName("qOrMode")]bool orMode = false,
      [QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { 
      return RangeSelectHyperCubeValuesAsync<bool>(asyncHandle, OnRangeSelectHyperCubeValuesAsync, path, ranges, columnsToSelect, orMode, deselectOnlyOneSelected);
    }

    public Task<T> RangeSelectHyperCubeValuesAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qRanges")]IEnumerable<NxRangeSelectInfo> ranges,
      [QixName("qColumnsToSelect")]IEnumerable<int> columnsToSelect = null,[QixName("qOrMode")]bool orMode = false,
      [QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { 
      // Five names line up with the five values that follow. columnsToSelect may be null and is
      // then sent as null in its slot.
      var parameterNames = new[] { "qPath", "qRanges", "qColumnsToSelect", "qOrMode", "qDeselectOnlyOneSelected" };
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "RangeSelectHyperCubeValues", parameterNames, path, ranges,
        columnsToSelect, orMode, deselectOnlyOneSelected),
        onResult);
    }

    protected virtual bool OnRangeSelectHyperCubeValuesAsync(Response response)
    {
      return response.Result<bool>("qSuccess");
    }

    /// <summary>
    /// Same argument layout as RangeSelectHyperCubeValues without columnsToSelect, and with null
    /// instead of a names array.
    /// </summary>
    public bool MultiRangeSelectHyperCubeValues([QixName("qPath")]string path,
      [QixName("qRanges")]IEnumerable<NxMultiRangeSelectInfo> ranges, [QixName("qOrMode")]bool orMode = false,
      [QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { return GarvovexConnection.AwaitResponse(MultiRangeSelectHyperCubeValuesAsync(path, ranges, orMode, deselectOnlyOneSelected), "MultiRangeSelectHyperCubeValues", Session.CancellationToken); }

    public Task<bool> MultiRangeSelectHyperCubeValuesAsync([QixName("qPath")]string path,
      [QixName("qRanges")]IEnumerable<NxMultiRangeSelectInfo> ranges, [QixName("qOrMode")]bool orMode = false,
      [QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { return MultiRangeSelectHyperCubeValuesAsync(null, path, ranges, orMode, deselectOnlyOneSelected); }

    public Task<bool> MultiRangeSelectHyperCubeValuesAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path,
      [QixName("qRanges")]IEnumerable<NxMultiRangeSelectInfo> ranges, [QixName("qOrMode")]bool orMode = false,
      [QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { 
      return MultiRangeSelectHyperCubeValuesAsync<bool>(asyncHandle, OnMultiRangeSelectHyperCubeValuesAsync, path, ranges, orMode, deselectOnlyOneSelected);
    }

    public Task<T> MultiRangeSelectHyperCubeValuesAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qRanges")]IEnumerable<NxMultiRangeSelectInfo> ranges,
      [QixName("qOrMode")]bool orMode = false,[QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "MultiRangeSelectHyperCubeValues", null, path, ranges,
        orMode, deselectOnlyOneSelected),
        onResult);
    }

    protected virtual bool OnMultiRangeSelectHyperCubeValuesAsync(Response response)
    {
      return response.Result<bool>("qSuccess");
    }

    /// <summary>
    /// Same layout as MultiRangeSelectHyperCubeValues, with ranges of the tree-data range type.
    /// </summary>
    public bool MultiRangeSelectTreeDataValues([QixName("qPath")]string path,
      [QixName("qRanges")]IEnumerable<NxTreeMultiRangeSelectInfo> ranges, [QixName("qOrMode")]bool orMode = false,
      [QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { return GarvovexConnection.AwaitResponse(MultiRangeSelectTreeDataValuesAsync(path, ranges, orMode, deselectOnlyOneSelected), "MultiRangeSelectTreeDataValues", Session.CancellationToken); }

    public Task<bool> MultiRangeSelectTreeDataValuesAsync([QixName("qPath")]string path,
      [QixName("qRanges")]IEnumerable<NxTreeMultiRangeSelectInfo> ranges, [QixName("qOrMode")]bool orMode = false,
      [QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { return MultiRangeSelectTreeDataValuesAsync(null, path, ranges, orMode, deselectOnlyOneSelected); }

    public Task<bool> MultiRangeSelectTreeDataValuesAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path,
      [QixName("qRanges")]IEnumerable<NxTreeMultiRangeSelectInfo> ranges, [QixName("qOrMode")]bool orMode = false,
      [QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { 
      return MultiRangeSelectTreeDataValuesAsync<bool>(asyncHandle, OnMultiRangeSelectTreeDataValuesAsync, path, ranges, orMode, deselectOnlyOneSelected);
    }

    public Task<T> MultiRangeSelectTreeDataValuesAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qRanges")]IEnumerable<NxTreeMultiRangeSelectInfo> ranges,
      [QixName("qOrMode")]bool orMode = false,[QixName("qDeselectOnlyOneSelected")]bool deselectOnlyOneSelected = false)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "MultiRangeSelectTreeDataValues", null, path, ranges,
        orMode, deselectOnlyOneSelected),
        onResult);
    }

    protected virtual bool OnMultiRangeSelectTreeDataValuesAsync(Response response)
    {
      return response.Result<bool>("qSuccess");
    }

    /// <summary>
    /// Sends path, ranges and softLock. It returns qSuccess like the other select calls.
    /// </summary>
    public bool SelectHyperCubeContinuousRange([QixName("qPath")]string path,
      [QixName("qRanges")]IEnumerable<NxContinuousRangeSelectInfo> ranges,
      [QixName("qSoftLock")]bool softLock = false)
    { return GarvovexConnection.AwaitResponse(SelectHyperCubeContinuousRangeAsync(path, ranges, softLock), "SelectHyperCubeContinuousRange", Session.CancellationToken); }

    public Task<bool> SelectHyperCubeContinuousRangeAsync([QixName("qPath")]string path,
      [QixName("qRanges")]IEnumerable<NxContinuousRangeSelectInfo> ranges,
      [QixName("qSoftLock")]bool softLock = false)
    { return SelectHyperCubeContinuousRangeAsync(null, path, ranges, softLock); }

    public Task<bool> SelectHyperCubeContinuousRangeAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path,
      [QixName("qRanges")]IEnumerable<NxContinuousRangeSelectInfo> ranges, [QixName("qSoftLock")]bool softLock = false)
    { 
      return SelectHyperCubeContinuousRangeAsync<bool>(asyncHandle, OnSelectHyperCubeContinuousRangeAsync, path, ranges, softLock);
    }

    public Task<T> SelectHyperCubeContinuousRangeAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qRanges")]IEnumerable<NxContinuousRangeSelectInfo> ranges,
      [QixName("qSoftLock")]bool softLock = false)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "SelectHyperCubeContinuousRange", null, path, ranges,
        softLock),
        onResult);
    }

    protected virtual bool OnSelectHyperCubeContinuousRangeAsync(Response response)
    {
      return response.Result<bool>("qSuccess");
    }

    /// <summary>
    /// Goes through GetChildAsync(id), which reaches the GetQixObject path near the top of the
    /// class.
    /// </summary>
    public GenericObject GetChild([QixName("qId")]string id)
    { return GarvovexConnection.AwaitResponse(GetChildAsync(id), "GetChild", Session.CancellationToken); }

    public Task<GenericObject> GetChildAsync([QixName("qId")]string id)
    { return GetChildAsync(null, id); }

    /// <summary>
    /// This is the sender that the AsyncHandle overload hands to Session.GetQixObject. It sends
    /// GetChild with only the id as its argument.
    /// </summary>
    public Task<T> GetChildAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult, [QixName("qId")]string id)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "GetChild", null, id),
        onResult);
    }

    /// <summary>
    /// Reads qReturn as a GenericObject. A subclass can override this to decode a more specific
    /// child type.
    /// </summary>
    protected virtual GenericObject OnGetChildAsync(Response response)
    {
      return response.Result<GenericObject>("qReturn");
    }

    public GenericObject GetParent()
    { return GarvovexConnection.AwaitResponse(GetParentAsync(), "GetParent", Session.CancellationToken); }

    public Task<GenericObject> GetParentAsync()
    { return GetParentAsync(null); }

    public Task<GenericObject> GetParentAsync(AsyncHandle asyncHandle)
    { 
      return GetParentAsync<GenericObject>(asyncHandle, OnGetParentAsync);
    }

    public Task<T> GetParentAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "GetParent", null),
        onResult);
    }

    /// <summary>
    /// Reads qReturn in the same way as OnGetChildAsync.
    /// </summary>
    protected virtual GenericObject OnGetParentAsync(Response response)
    {
      return response.Result<GenericObject>("qReturn");
    }

    public IEnumerable<NxInfo> GetChildInfos()
    { return GarvovexConnection.AwaitResponse(GetChildInfosAsync(), "GetChildInfos", Session.CancellationToken); }

    public Task<IEnumerable<NxInfo>> GetChildInfosAsync()
    { return GetChildInfosAsync(null); }

    public Task<IEnumerable<NxInfo>> GetChildInfosAsync(AsyncHandle asyncHandle)
    { 
      return GetChildInfosAsync<IEnumerable<NxInfo>>(asyncHandle, OnGetChildInfosAsync);
    }

    public Task<T> GetChildInfosAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "GetChildInfos", null),
        onResult);
    }

    /// <summary>
    /// Reads qInfos. The infos are only decoded here; no child objects are opened.
    /// </summary>
    protected virtual IEnumerable<NxInfo> OnGetChildInfosAsync(Response response)
    {
      return response.Result<IEnumerable<NxInfo>>("qInfos");
    }

    /// <summary>
    /// ids is sent as given, so its order is the order placed in the Request.
    /// </summary>
    public void SetChildArrayOrder([QixName("qIds")]IEnumerable<string> ids)
    { GarvovexConnection.AwaitResponse(SetChildArrayOrderAsync(ids), "SetChildArrayOrder", Session.CancellationToken); }

    public Task SetChildArrayOrderAsync([QixName("qIds")]IEnumerable<string> ids)
    { return SetChildArrayOrderAsync(null, ids); }

    public Task SetChildArrayOrderAsync(AsyncHandle asyncHandle, [QixName("qIds")]IEnumerable<string> ids)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "SetChildArrayOrder", null, ids));
    }

    public IEnumerable<NxLinkedObjectInfo> GetLinkedObjects()
    { return GarvovexConnection.AwaitResponse(GetLinkedObjectsAsync(), "GetLinkedObjects", Session.CancellationToken); }

    public Task<IEnumerable<NxLinkedObjectInfo>> GetLinkedObjectsAsync()
    { return GetLinkedObjectsAsync(null); }

    public Task<IEnumerable<NxLinkedObjectInfo>> GetLinkedObjectsAsync(AsyncHandle asyncHandle)
    { 
      return GetLinkedObjectsAsync<IEnumerable<NxLinkedObjectInfo>>(asyncHandle, OnGetLinkedObjectsAsync);
    }

    public Task<T> GetLinkedObjectsAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "GetLinkedObjects", null),
        onResult);
    }

    /// <summary>
    /// Reads qItems as linked-object infos.
    /// </summary>
    protected virtual IEnumerable<NxLinkedObjectInfo> OnGetLinkedObjectsAsync(Response response)
    {
      return response.Result<IEnumerable<NxLinkedObjectInfo>>("qItems");
    }

    /// <summary>
    /// CopyFromAsync is also used by UnlinkAsync and as the second step of DuplicateAsAsync, so
    /// changes to it affect both.
    /// </summary>
    public void CopyFrom([QixName("qFromId")]string fromId)
    { GarvovexConnection.AwaitResponse(CopyFromAsync(fromId), "CopyFrom", Session.CancellationToken); }

    public Task CopyFromAsync([QixName("qFromId")]string fromId)
    { return CopyFromAsync(null, fromId); }

    public Task CopyFromAsync(AsyncHandle asyncHandle, [QixName("qFromId")]string fromId)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "CopyFrom", null, fromId));
    }

    /// <summary>
    /// paths is sent as given. EndSelections and ResetMadeSelections below take the accept flag or
    /// no argument at all.
    /// </summary>
    public void BeginSelections([QixName("qPaths")]IEnumerable<string> paths)
    { GarvovexConnection.AwaitResponse(BeginSelectionsAsync(paths), "BeginSelections", Session.CancellationToken); }

    public Task BeginSelectionsAsync([QixName("qPaths")]IEnumerable<string> paths)
    { return BeginSelectionsAsync(null, paths); }

    public Task BeginSelectionsAsync(AsyncHandle asyncHandle, [QixName("qPaths")]IEnumerable<string> paths)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "BeginSelections", null, paths));
    }

    public void EndSelections([QixName("qAccept")]bool accept)
    { GarvovexConnection.AwaitResponse(EndSelectionsAsync(accept), "EndSelections", Session.CancellationToken); }

    public Task EndSelectionsAsync([QixName("qAccept")]bool accept)
    { return EndSelectionsAsync(null, accept); }

    public Task EndSelectionsAsync(AsyncHandle asyncHandle, [QixName("qAccept")]bool accept)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "EndSelections", null, accept));
    }

    public void ResetMadeSelections()
    { GarvovexConnection.AwaitResponse(ResetMadeSelectionsAsync(), "ResetMadeSelections", Session.CancellationToken); }

    public Task ResetMadeSelectionsAsync()
    { return ResetMadeSelectionsAsync(null); }

    public Task ResetMadeSelectionsAsync(AsyncHandle asyncHandle)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "ResetMadeSelections", null));
    }

    /// <summary>
    /// Sends only the id. GetSnapshotObject below decodes its reply as a GenericBookmark.
    /// </summary>
    public void EmbedSnapshotObject([QixName("qId")]string id)
    { GarvovexConnection.AwaitResponse(EmbedSnapshotObjectAsync(id), "EmbedSnapshotObject", Session.CancellationToken); }

    public Task EmbedSnapshotObjectAsync([QixName("qId")]string id)
    { return EmbedSnapshotObjectAsync(null, id); }

    public Task EmbedSnapshotObjectAsync(AsyncHandle asyncHandle, [QixName("qId")]string id)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "EmbedSnapshotObject", null, id));
    }

    public GenericBookmark GetSnapshotObject()
    { return GarvovexConnection.AwaitResponse(GetSnapshotObjectAsync(), "GetSnapshotObject", Session.CancellationToken); }

    public Task<GenericBookmark> GetSnapshotObjectAsync()
    { return GetSnapshotObjectAsync(null); }

    public Task<GenericBookmark> GetSnapshotObjectAsync(AsyncHandle asyncHandle)
    { 
      return GetSnapshotObjectAsync<GenericBookmark>(asyncHandle, OnGetSnapshotObjectAsync);
    }

    public Task<T> GetSnapshotObjectAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "GetSnapshotObject", null),
        onResult);
    }

    /// <summary>
    /// Reads qReturn as a GenericBookmark, not as a GenericObject.
    /// </summary>
    protected virtual GenericBookmark OnGetSnapshotObjectAsync(Response response)
    {
      return response.Result<GenericBookmark>("qReturn");
    }

    /// <summary>
    /// Publish, UnPublish, Approve and UnApprove each send only the handle and the method name and
    /// decode nothing.
    /// </summary>
    public void Publish()
    { GarvovexConnection.AwaitResponse(PublishAsync(), "Publish", Session.CancellationToken); }

    public Task PublishAsync()
    { return PublishAsync(null); }

    public Task PublishAsync(AsyncHandle asyncHandle)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "Publish", null));
    }

    public void UnPublish()
    { GarvovexConnection.AwaitResponse(UnPublishAsync(), "UnPublish", Session.CancellationToken); }

    public Task UnPublishAsync()
    { return UnPublishAsync(null); }

    public Task UnPublishAsync(AsyncHandle asyncHandle)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "UnPublish", null));
    }

    public void Approve()
    { GarvovexConnection.AwaitResponse(ApproveAsync(), "Approve", Session.CancellationToken); }

    public Task ApproveAsync()
    { return ApproveAsync(null); }

    public Task ApproveAsync(AsyncHandle asyncHandle)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "Approve", null));
    }

    public void UnApprove()
    { GarvovexConnection.AwaitResponse(UnApproveAsync(), "UnApprove", Session.CancellationToken); }

    public Task UnApproveAsync()
    { return UnApproveAsync(null); }

    public Task UnApproveAsync(AsyncHandle asyncHandle)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "UnApprove", null));
    }

    /// <summary>
    /// targetGroupId defaults to null and is sent as null. The new group's id is returned from
    /// qGroupId.
    /// </summary>
    public string CreateGroup([QixName("qPath")]string path, [QixName("qGroupDef")]NxGroupDef groupDef,
      [QixName("qTargetGroupId")]string targetGroupId = null)
    { return GarvovexConnection.AwaitResponse(CreateGroupAsync(path, groupDef, targetGroupId), "CreateGroup", Session.CancellationToken); }

    public Task<string> CreateGroupAsync([QixName("qPath")]string path, [QixName("qGroupDef")]NxGroupDef groupDef,
      [QixName("qTargetGroupId")]string targetGroupId = null)
    { return CreateGroupAsync(null, path, groupDef, targetGroupId); }

    public Task<string> CreateGroupAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qGroupDef")]NxGroupDef groupDef,
      [QixName("qTargetGroupId")]string targetGroupId = null)
    { 
      return CreateGroupAsync<string>(asyncHandle, OnCreateGroupAsync, path, groupDef, targetGroupId);
    }

    public Task<T> CreateGroupAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
      [QixName("qPath")]string path,[QixName("qGroupDef")]NxGroupDef groupDef,
      [QixName("qTargetGroupId")]string targetGroupId = null)
    { 
      return Session.SendAsync(
        new Request(asyncHandle, Handle, "CreateGroup", null, path, groupDef,
        targetGroupId),
        onResult);
    }

    protected virtual string OnCreateGroupAsync(Response response)
    {
      return response.Result<string>("qGroupId");
    }

    public void AddGroupMembers([QixName("qPath")]string path, [QixName("qMembers")]IEnumerable<NxGroupObjectId> members,
      [QixName("qTargetGroupId")]string targetGroupId = null, [QixName("qPosId")]string posId = null)
    { GarvovexConnection.AwaitResponse(AddGroupMembersAsync(path, members, targetGroupId, posId), "AddGroupMembers", Session.CancellationToken); }

    public Task AddGroupMembersAsync([QixName("qPath")]string path, [QixName("qMembers")]IEnumerable<NxGroupObjectId> members,
      [QixName("qTargetGroupId")]string targetGroupId = null, [QixName("qPosId")]string posId = null)
    { return AddGroupMembersAsync(null, path, members, targetGroupId, posId); }

    public Task AddGroupMembersAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path,
      [QixName("qMembers")]IEnumerable<NxGroupObjectId> members, [QixName("qTargetGroupId")]string targetGroupId = null,
      [QixName("qPosId")]string posId = null)
    { 
      // Four names for path, members, targetGroupId and posId in that order. The two optional ids
      // may be null in their slots.
      var parameterNames = new[] { "qPath", "qMembers", "qTargetGroupId", "qPosId" };
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "AddGroupMembers", parameterNames, path, members,
            targetGroupId, posId));
    }

    public void RemoveGroupMembers([QixName("qPath")]string path, [QixName("qMembers")]IEnumerable<string> members,
      [QixName("qTargetGroupId")]string targetGroupId = null)
    { GarvovexConnection.AwaitResponse(RemoveGroupMembersAsync(path, members, targetGroupId), "RemoveGroupMembers", Session.CancellationToken); }

    public Task RemoveGroupMembersAsync([QixName("qPath")]string path, [QixName("qMembers")]IEnumerable<string> members,
      [QixName("qTargetGroupId")]string targetGroupId = null)
    { return RemoveGroupMembersAsync(null, path, members, targetGroupId); }

    public Task RemoveGroupMembersAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qMembers")]IEnumerable<string> members,
      [QixName("qTargetGroupId")]string targetGroupId = null)
    { 
      // Unlike AddGroupMembers, this call passes null instead of a names array. The members here
      // are plain strings.
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "RemoveGroupMembers", null, path, members,
            targetGroupId));
    }

    public void RemoveGroup([QixName("qPath")]string path, [QixName("qGroupId")]string groupId)
    { GarvovexConnection.AwaitResponse(RemoveGroupAsync(path, groupId), "RemoveGroup", Session.CancellationToken); }

    public Task RemoveGroupAsync([QixName("qPath")]string path, [QixName("qGroupId")]string groupId)
    { return RemoveGroupAsync(null, path, groupId); }

    public Task RemoveGroupAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path, [QixName("qGroupId")]string groupId)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "RemoveGroup", null, path, groupId));
    }

    /// <summary>
    /// newLabel is required. targetGroupId defaults to null and is sent as null.
    /// </summary>
    public void SetGroupLabel([QixName("qPath")]string path, [QixName("qNewLabel")]string newLabel,
      [QixName("qTargetGroupId")]string targetGroupId = null)
    { GarvovexConnection.AwaitResponse(SetGroupLabelAsync(path, newLabel, targetGroupId), "SetGroupLabel", Session.CancellationToken); }

    public Task SetGroupLabelAsync([QixName("qPath")]string path, [QixName("qNewLabel")]string newLabel,
      [QixName("qTargetGroupId")]string targetGroupId = null)
    { return SetGroupLabelAsync(null, path, newLabel, targetGroupId); }

    public Task SetGroupLabelAsync(AsyncHandle asyncHandle, [QixName("qPath")]string path,
      [QixName("qNewLabel")]string newLabel, [QixName("qTargetGroupId")]string targetGroupId = null)
    { 
      return Session.SendAsync(
            new Request(asyncHandle, Handle, "SetGroupLabel", null, path, newLabel,
            targetGroupId));
    }

    #endregion

    /// <summary>
    /// Runs once, before the first use of GenericObject, so the type is registered before any
    /// instance exists. The second argument is passed as null.
    /// </summary>
    static GenericObject()
    {
      QixClassBase.RegisterQixTypeInternal<GenericObject>("GenericObject", null);
    }
    /// <summary>
    /// The handle is passed to the base class with the fixed type name "GenericObject".
    /// </summary>
    public GenericObject(int handle) : base(handle, "GenericObject")
    { }

    /// <summary>
    /// Gives the base class this object's OnGetPropertiesAsync, so base-class property loading
    /// decodes with the same overridable method as GetPropertiesAsync.
    /// </summary>
    internal override Func<Response, AbstractStructure> GetPropertiesCallback()
    {
      return OnGetPropertiesAsync;
    }

    /// <summary>
    /// Hides the base property with a typed view. The getter's cast throws InvalidCastException if
    /// the base holds another property type, and a null value passes through as null.
    /// </summary>
    public new GenericObjectProperties Properties
    {
      get { return (GenericObjectProperties)base.Properties; }
      // The setter takes only GenericObjectProperties, so a value stored through here always
      // satisfies the getter's cast.
      set { base.Properties = value; }
    }

    /// <summary>
    /// Gives the base class OnGetLayoutAsync for layout decoding, mirroring GetPropertiesCallback.
    /// </summary>
    internal override Func<Response, AbstractStructure> GetLayoutCallback()
    {
      return OnGetLayoutAsync;
    }

    /// <summary>
    /// Read from the cached Layout, not fetched. It throws NullReferenceException while Layout is
    /// null. GetInfo asks the server instead.
    /// </summary>
    public NxInfo Info => Layout.Info;

    /// <summary>
    /// Get-only typed view of the base Layout. The cast throws InvalidCastException if the base
    /// holds a different layout type.
    /// </summary>
    public new GenericObjectLayout Layout
    {
      get { return (GenericObjectLayout)base.Layout; }
    }
  }
}
#pragma warning restore 612, 618
