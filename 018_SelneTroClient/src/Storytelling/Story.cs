/*
 * Presents a generic object handle as a story whose children are slides. The base Properties and
 * Layout are narrowed to story types by casting. The obsolete accessors read from Layout only
 * while LayoutMode is true and otherwise throw SuspendedLayoutException. CreateSlideAsync fills in
 * default slide properties and delegates to CreateChildAsync. DidCreateChild then gives the new
 * slide a rank one above the highest rank among the existing items. The sync wrappers block on
 * their async versions with the session's cancellation token, and the static constructor passes
 * Story with the string "story" to RegisterQixSubTypeInternal.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using SelneTro.JsonRpc;
using Garvovex.Engine;
using System.Threading.Tasks;

namespace SelneTro.Client.Storytelling
{
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    public class Story : GenericObject, IStory
    {
        /// <summary>
        /// Set on the first Dispose call so that base.Dispose runs at most once per instance, even
        /// when Dispose is called again.
        /// </summary>
        private bool _disposed;

        public Story(int handle) : base(handle)
        {
            
        }

        /// <summary>
        /// Hides the base property with a story-typed view: the getter casts the base value, so a
        /// base value that is not a StoryProperties throws InvalidCastException on read.
        /// </summary>
        public new StoryProperties Properties
        {
            get {
                return (StoryProperties) base.Properties;
            }
            set {
                base.Properties = value; 
            }
        }

        public new StoryLayout Layout
        {
            get {
                return (StoryLayout) base.Layout;
            }
        }

        /// <summary>
        /// The cast runs in a continuation, and reading task.Result there rethrows any fault of the
        /// base task, so the returned task faults as well instead of yielding a value.
        /// </summary>
        public new Task<StoryProperties> GetPropertiesAsync()
        {
            return base.GetPropertiesAsync().ContinueWith(task => (StoryProperties)task.Result);
        }

        public new Task<StoryLayout> GetLayoutAsync()
        {
            return base.GetLayoutAsync().ContinueWith(task => (StoryLayout)task.Result);
        }

        [Obsolete("Use layout reference: Layout.Rank")]
        public float Rank
        {
            get {
                // The same LayoutMode guard is repeated in every obsolete accessor below: a
                // suspended layout raises SuspendedLayoutException rather than returning stale or
                // missing data.
                if(LayoutMode)
                    return Layout.Rank;
                else
                    throw new SuspendedLayoutException();
            }
        }

        [Obsolete("Use layout reference: Layout.Thumbnail")]
        public StaticContentUrlContainer Thumbnail
        {
            get {
                if(LayoutMode)
                    return Layout.Thumbnail;
                else
                    throw new SuspendedLayoutException();
            }
        }

        [Obsolete("Use layout reference: Layout.Meta")]
        public MetaAttributes MetaAttributes
        {
            get {
                if(LayoutMode)
                    return Layout.Meta;
                else
                    throw new SuspendedLayoutException();
            }
        }

        [Obsolete("Use layout reference: Layout.Info")]
        public NxInfo NxInfo
        {
            get {
                if(LayoutMode)
                    return Layout.Info;
                else
                    throw new SuspendedLayoutException();
            }
        }

        [Obsolete("Use layout reference: Layout.Error")]
        public NxLayoutErrors NxLayoutErrors
        {
            get {
                if(LayoutMode)
                    return Layout.Error;
                else
                    throw new SuspendedLayoutException();
            }
        }

        [Obsolete("Use layout reference: Layout.SelectionInfo")]
        public NxSelectionInfo NxSelectionInfo
        {
            get {
                if(LayoutMode)
                    return Layout.SelectionInfo;
                else
                    throw new SuspendedLayoutException();
            }
        }
  
        [Obsolete("Use layout reference: Layout.Session")]
        public Garvovex.Engine.Communication.GarvovexConnection GarvovexConnection 
        { 
            get 
            { 
                // Session is reached through the AbstractStructure type, so the cast ties this
                // accessor to Layout deriving from it.
                if(LayoutMode)
                    return ((AbstractStructure)Layout).Session;
                else
                    throw new SuspendedLayoutException();
            } 
        }

        [Obsolete("Use layout reference: Layout.ChildList.Items")]
        public IEnumerable<StoryChildListContainer> Items
        {
            get {
                if(LayoutMode)
                    return Layout.ChildList.Items;
                else
                    throw new SuspendedLayoutException();
            }
        }
        
        /// <summary>
        /// Both overrides pass the story-specific type to the generic helpers, which is what makes
        /// the casts in Layout and Properties hold for fetched data.
        /// </summary>
        protected override GenericObjectLayout OnGetLayoutAsync(Garvovex.Engine.Communication.IO.Response response)
        {
            return OnGetLayoutAsync<StoryLayout>(response);
        }

        protected override GenericObjectProperties OnGetPropertiesAsync(Garvovex.Engine.Communication.IO.Response response)
        {
            return OnGetPropertiesAsync<StoryProperties>(response);
        }

        protected override void Dispose(bool disposing)
        {
            if(_disposed)
                return;

            _disposed = true;

            base.Dispose(disposing);
        }

        /// <summary>
        /// The master object is read from the "qReturn" field of the response as a Story.
        /// </summary>
        protected override GenericObject OnGetMasterObjectAsync(Garvovex.Engine.Communication.IO.Response response)
        {
            return response.Result<Story>("qReturn");
        }

        #region Storytelling related functionality
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        [VisualizationExtension("slide", MethodType.Sync)]
        public ISlide GetSlide(string id)
        {
            // Blocks the caller on GetSlideAsync, and the operation name is passed along to
            // AwaitResponse.
            return Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse(GetSlideAsync(id), "GetSlide", Session.CancellationToken);
        }
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        [VisualizationExtension("slide", MethodType.Async)]
        public Task<ISlide> GetSlideAsync(string id)
        {
            return GetSlideAsync(null, id);
        }
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        [VisualizationExtension("slide", MethodType.Async)]
        public Task<ISlide> GetSlideAsync(AsyncHandle asyncHandle, string id)
        {
            // OnGetSlideAsync is handed to GetChildAsync as the parser that turns the response
            // into a Slide.
            return GetChildAsync<ISlide>(asyncHandle, OnGetSlideAsync, id);
        }
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        protected virtual ISlide OnGetSlideAsync(Garvovex.Engine.Communication.IO.Response response)
        {
            return response.Result<Slide>("qReturn");
        }
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        [VisualizationExtension("slide", MethodType.Async)]
        public ISlide CreateSlide(string id = null, SlideProperties properties = null)
        {
            return Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse(CreateSlideAsync(id, properties), "CreateSlide", Session.CancellationToken);
        }
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        [VisualizationExtension("slide", MethodType.Async)]
        public Task<ISlide> CreateSlideAsync(string id = null, SlideProperties properties = null)
        {
            return CreateSlideAsync(null, id, properties);
        }
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        [VisualizationExtension("slide", MethodType.Async)]
        public Task<ISlide> CreateSlideAsync(AsyncHandle asyncHandle, string id = null, SlideProperties properties = null)
        {
            // Defaults are filled in before the request, and a caller-supplied properties object
            // is modified in place, not copied.
            if (properties == null)
                properties = Session.New<SlideProperties>();

            if (properties.Info == null)
                properties.Info = new NxInfo();

            // An Id already in the properties wins over the id argument; either way spaces are
            // stripped. For example, Info.Id null and id "intro slide" gives "introslide", while
            // Info.Id "a b" with id "x" gives "ab". If both are null, Id stays null.
            if (properties.Info.Id == null)
            {
                if (id != null)
                    properties.Info.Id = id.Replace(" ", "");
            }
            else
                properties.Info.Id = properties.Info.Id.Replace(" ", "");

            // Type and the child list definition are only set when absent, so caller values are
            // kept.
            if (properties.Info.Type == null)
                properties.Info.Type = "slide";

            if (properties.ChildListDef == null)
                properties.ChildListDef = new SlideChildListDef();

            if (properties.ChildListDef.Data == null)
                properties.ChildListDef.Data = new SlideItemObjectViewDef();

            // The story's own Properties go along as the parent properties, and the Slide result
            // is cast up to ISlide in a continuation.
            return CreateChildAsync<Slide>(
                asyncHandle,
                OnCreateSlideAsync,
                properties, Properties)
                    .ContinueWith(task => (ISlide)task.Result);
        }
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        protected virtual Slide OnCreateSlideAsync(Garvovex.Engine.Communication.IO.Response response)
        {
            return OnCreateChildAsync<Slide>(response);
        }

        static Story()
        {
            RegisterQixSubTypeInternal<Story>("story");
        }

        [Obsolete("Storytelling related functionality will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
        public IEnumerator<ISlide> GetEnumerator()
        {
            // Enumeration goes through Slides and so needs LayoutMode, like the Items accessor.
            return Slides.GetEnumerator();
        }

        [Obsolete("Storytelling related functionality will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        [Obsolete("Storytelling related functionality will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
        public bool DestroySlide(string id)
        {
            var task = DestroySlideAsync(id);
            // Wait throws on its own if the token is cancelled while waiting. A false return means
            // the timeout elapsed.
            if (task.Wait(RpcConnection.Timeout, Session.CancellationToken))
            {
                return task.Result;
            }
            else
            {
                // A cancellation that lands alongside the timeout is reported as
                // OperationCanceledException in preference to TimeoutException.
                Session.CancellationToken.ThrowIfCancellationRequested();
                throw new TimeoutException("Method \"DestroySlide\" timed out");
            }
        }

        [Obsolete("Storytelling related functionality will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
        public Task<bool> DestroySlideAsync(string id)
        {
            // Destroys the child with the given id, passing null for the second argument of
            // DestroyChildAsync.
            return DestroyChildAsync(id, null);
        }

        [Obsolete("Storytelling related functionality will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
        public IEnumerable<ISlide> Slides
        {
            get {
                // Items is evaluated when Slides is read, so a suspended layout throws
                // immediately. GetChild, however, runs lazily once per item on each enumeration,
                // and a child that is not an ISlide yields null.
                return Items.Select(item => GetChild(item.Info.Id) as ISlide);
            }
        }

        /// <summary>
        /// Every child of a story is parsed as a Slide from the "qReturn" field.
        /// </summary>
        protected override GenericObject OnGetChildAsync(Garvovex.Engine.Communication.IO.Response response)
        {
            return response.Result<Slide>("qReturn");
        }

        protected override void DidDestroyChild(bool success, string childId)
        {
            if (!success)
                return;
        }

        protected override void DidCreateChild(NxInfo info, GenericObject genericObject)
        {
            // Children that are not Slide instances get no rank.
            var slide = genericObject as Slide;
            if(slide==null)
                return;

            // The rank is written inside the SuspendedLayout scope, which is disposed when the
            // using block ends.
            using(slide.SuspendedLayout)
            {
                // DefaultIfEmpty makes an empty child list give 0, so the first slide gets rank 1.
                // Existing ranks 0, 2 and 5 give 6, so the new slide sorts last.
                slide.Properties.Rank = Layout.ChildList.Items.Select(
                    item => item.Data.Rank).DefaultIfEmpty().Max()+1;
            }
        }
        #endregion // Storytelling related functionality
    }
}
