/*
 * Keeps a set of current page rectangles over the pageable structure found at Path inside a
 * GenericObject, and fetches data pages for them through the abstract GetDataAsync that subclasses
 * supply. The current pages start from the structure's qInitialDataFetch, or one default page, and
 * are cached in _currentPages. Moving them with a transform such as Pager.Next replaces that cache
 * and raises Changed. Edge checks compare pages with qSize read from the container's layout, and
 * GetAllPages uses them to step pages until every one lies outside the data. Container changes are
 * forwarded as Changed until Dispose unhooks the handler.
 */
using Newtonsoft.Json;
using Garvovex.Engine.Communication;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Garvovex.Engine
{
    public abstract class DataPager : IDisposable, IChangeNotifier
    {
        //ctor param
        private readonly GenericObject _pagerContainer;

        /// <summary>
        /// Property path of the pageable definition; when the layout is read, DropSuffix cuts three
        /// characters from its end, so "qHyperCubeDef" becomes "qHyperCube".
        /// </summary>
        public readonly string Path;

        // State.
        private Task<NxPage[]> _currentPages;
        private bool _disposed;

        /// <summary>
        /// Subclasses fetch the data pages of the structure at path for the given page rectangles;
        /// every data fetch in this class ends here.
        /// </summary>
        protected abstract Task<IEnumerable<NxDataPage>> GetDataAsync(GenericObject o, AsyncHandle asyncHandle, string path, IEnumerable<NxPage> pages);

        public event EventHandler Changed;

        protected internal void OnChanged()
        {
            // Copying the delegate to a local keeps a handler removed between the null check and
            // the call from causing a null call.
            var handler = Changed;
            if (handler != null)
            {
                // Handlers run on a task-pool thread, so OnChanged returns without waiting and
                // handler exceptions stay in that task instead of reaching the caller.
                Task.Factory.StartNew(() => handler(this, EventArgs.Empty));
            }
        }

        protected DataPager(GenericObject pagerContainer, string path)
        {
            _pagerContainer = pagerContainer;
            // Passes container changes on as this pager's Changed event.
            _pagerContainer.Changed += _pagerContainer_Changed;
            Path = path;
        }

        void _pagerContainer_Changed(object sender, EventArgs e)
        {
            OnChanged();
        }

        /// <summary>
        /// Reads the definition from the container's properties, or from the extended object's
        /// properties when GetExtendsObjectAsync returns one, then clones the substructure at the
        /// unchanged Path.
        /// </summary>
        private async Task<AbstractStructure> GetPageableStructureDefAsync()
        {
            var props = await _pagerContainer.GetPropertiesAsync().ConfigureAwait(false);
            var extendsObject = await props.GetExtendsObjectAsync().ConfigureAwait(false);
            if (extendsObject != null)
                props = await extendsObject.GetPropertiesAsync().ConfigureAwait(false);
            return GetPageableStructure(props, false);
        }

        /// <summary>
        /// Throws when nothing exists at the path, so every caller gets a non-null structure.
        /// </summary>
        private AbstractStructure GetPageableStructure(IAbstractStructure src, bool getLayout)
        {
            var pageableStructure = src.CloneSubstructureAs<AbstractStructure>(
                getLayout ? DropSuffix(Path, "Def") : Path);
            if (pageableStructure == null)
                throw new NullReferenceException("GenericObject does not contain a pageable object at the the specified path \"" + Path + "\"");
            return pageableStructure;
        }

        private AbstractStructure GetPageableStructure()
        {
            return GetPageableStructure(_pagerContainer.GetLayout(), true);
        }

        /// <summary>
        /// A failed layout request makes t.Result throw inside the continuation, so the returned
        /// task faults too.
        /// </summary>
        private Task<AbstractStructure> GetPageableStructureAsync(AsyncHandle asyncHandle)
        {
            return _pagerContainer
                .GetLayoutAsync(asyncHandle)
                .ContinueWith(t => GetPageableStructure(t.Result, true));
        }

        /// <summary>
        /// Size of the single page used when qInitialDataFetch is missing or empty; static and
        /// writable, so a change affects every pager initialised afterwards.
        /// </summary>
        public static int  DefaultPageWidth = 1;

        public static int DefaultPageHeight = 20;

        public async Task<NxPage[]> GetCurrentPagesAsync()
        {
            // Only the first read fetches the definition; later calls return the cached pages
            // until the setter replaces them.
            if (_currentPages == null)
            {
                var pageableStructureDef = await GetPageableStructureDefAsync().ConfigureAwait(false);
                var initialDataFetch = pageableStructureDef.Get<IEnumerable<NxPage>>("qInitialDataFetch");
                var initialPages = initialDataFetch?.ToArray();
                // Example: a null or empty qInitialDataFetch yields one page with Width=1 and
                // Height=20, with Top and Left not set.
                if (initialPages == null || !initialPages.Any())
                {
                       initialPages = new NxPage[] {new NxPage
                    {
                        Width = DefaultPageWidth,
                        Height = DefaultPageHeight,
                    }};
                }

                _currentPages = Task.FromResult(initialPages);
            }
            return await _currentPages.ConfigureAwait(false);
        }

        public NxPage[] CurrentPages
        {
            // Blocks on the async getter; the first read may request the container's properties.
            get { return GetCurrentPagesAsync().ConfigureAwait(false).GetAwaiter().GetResult(); }
            set
            {
                // Every move of the pages goes through here, so each replacement notifies
                // listeners.
                _currentPages = Task.FromResult(value);
                OnChanged();
            }
        }

        public IEnumerable<NxDataPage> GetData()
        {
            return GarvovexConnection.AwaitResponse(GetDataAsync(), "GetData", _pagerContainer.Session.CancellationToken);
        }

        public Task<IEnumerable<NxDataPage>> GetDataAsync()
        {
            return GetDataAsync((AsyncHandle)null);
        }

        public Task<IEnumerable<NxDataPage>> GetDataAsync(AsyncHandle asyncHandle)
        {
            // Fetches for CurrentPages without moving them.
            return GetDataPagesAsync(asyncHandle, CurrentPages);
        }

        private IEnumerable<NxDataPage> GetDataPages(IEnumerable<NxPage> pages)
        {
            return GarvovexConnection.AwaitResponse(GetDataPagesAsync(pages), "GetDataPages", _pagerContainer.Session.CancellationToken);
        }

        private Task<IEnumerable<NxDataPage>> GetDataPagesAsync(IEnumerable<NxPage> pages)
        {
            return GetDataPagesAsync(null, pages);
        }

        private Task<IEnumerable<NxDataPage>> GetDataPagesAsync(AsyncHandle asyncHandle, IEnumerable<NxPage> pages)
        {
            return GetDataAsync(_pagerContainer, asyncHandle, Path, pages);
        }

        public IEnumerable<NxDataPage> GetData(IEnumerable<NxPage> pages)
        {
            // The lambda ignores the current pages and returns the given ones, or CurrentPages
            // when pages is null; going through the transform path, they are also stored as
            // CurrentPages and Changed is raised.
            return GetData(p => pages ?? CurrentPages);
        }

        public Task<IEnumerable<NxDataPage>> GetDataAsync(IEnumerable<NxPage> pages)
        {
            return GetDataAsync(null, pages);
        }

        public Task<IEnumerable<NxDataPage>> GetDataAsync(AsyncHandle asyncHandle, IEnumerable<NxPage> pages)
        {
            return GetDataAsync(asyncHandle, p => pages ?? CurrentPages);
        }

        private static string DropSuffix(string str, string suffix)
        {
            // Removes suffix.Length characters from the end without checking they match suffix; a
            // string shorter than suffix throws ArgumentOutOfRangeException.
            return str.Substring(0, str.Length - suffix.Length);
        }

        public IEnumerable<NxDataPage> GetInitialData()
        {
            // Returns the qDataPages that came with the layout, without calling GetDataAsync or
            // touching CurrentPages.
            var pageableStructure = GetPageableStructure();
            return pageableStructure.Get<IEnumerable<NxDataPage>>("qDataPages");
        }

        public Task<IEnumerable<NxDataPage>> GetInitialDataAsync()
        {
            return GetInitialDataAsync(null);
        }

        private async Task<IEnumerable<NxDataPage>> GetInitialDataAsync(AsyncHandle asyncHandle)
        {
            var pageableStructure = await GetPageableStructureAsync(asyncHandle).ConfigureAwait(false);
            return pageableStructure.Get<IEnumerable<NxDataPage>>("qDataPages");
        }

        public IEnumerable<NxDataPage> GetData(Func<IEnumerable<NxPage>, IEnumerable<NxPage>> pageTransform)
        {
            return GarvovexConnection.AwaitResponse(GetDataAsync(pageTransform), "GetData", _pagerContainer.Session.CancellationToken);
        }

        public Task<IEnumerable<NxDataPage>> GetDataAsync(Func<IEnumerable<NxPage>, IEnumerable<NxPage>> pageTransform)
        {
            return GetDataAsync(null, pageTransform);
        }

        private bool PageAtEdge(NxPage p)
        {
            return PageAtEdgeTop(p) || PageAtEdgeLeft(p) || PageAtEdgeRight(p) || PageAtEdgeBottom(p);
        }

        private bool PageAtEdgeTop(NxPage p)
        {
            // Top=0 with Height=20 gives 0<=0 and 20>=0, so the page touches the top edge.
            return p.Top <= 0 && p.Top + p.Height >= 0;
        }

        private bool PageAtEdgeLeft(NxPage p)
        {
            return p.Left <= 0 && p.Left + p.Width >= 0;
        }

        private bool PageAtEdgeRight(NxPage p)
        {
            // With 5 columns, Left=0 and Width=5 gives 0<5 and 5>=5, so the page touches the right
            // edge.
            return p.Left < NumberOfColumns && p.Left + p.Width >= NumberOfColumns;
        }

        private bool PageAtEdgeBottom(NxPage p)
        {
            // With 100 rows, Top=80 and Height=20 gives 80<100 and 100>=100, which counts as the
            // bottom edge.
            return p.Top < NumberOfRows && p.Top + p.Height >= NumberOfRows;
        }

        /// <summary>
        /// A page is inside only if it starts at or after row and column 0 (or straddles them) and
        /// starts before the last row and column; with 100 rows Top=100 is outside and Top=80 is
        /// not.
        /// </summary>
        private bool PageOutsideEdge(NxPage p)
        {
            return !((p.Top >= 0 || PageAtEdgeTop(p)) && (p.Left >= 0 || PageAtEdgeLeft(p)) &&
                     p.Left < NumberOfColumns && p.Top < NumberOfRows);
        }

        /// <summary>
        /// Each property is lazy and reads CurrentPages when enumerated; the checks read
        /// NumberOfColumns and NumberOfRows, which fetch the layout on every evaluation.
        /// </summary>
        public IEnumerable<bool> AtEdge => CurrentPages.Select(PageAtEdge);
        public IEnumerable<bool> AtEdgeTop => CurrentPages.Select(PageAtEdgeTop);
        public IEnumerable<bool> AtEdgeLeft => CurrentPages.Select(PageAtEdgeLeft);
        public IEnumerable<bool> AtEdgeRight => CurrentPages.Select(PageAtEdgeRight);
        public IEnumerable<bool> AtEdgeBottom => CurrentPages.Select(PageAtEdgeBottom);
        public IEnumerable<bool> OutsideEdge => CurrentPages.Select(PageOutsideEdge);

        /// <summary>
        /// Column and row counts come from qSize.cx and qSize.cy of the layout structure, read anew
        /// on each access.
        /// </summary>
        public int NumberOfColumns => GetPageableStructure().Get<Size>("qSize").cx;
        public int NumberOfRows => GetPageableStructure().Get<Size>("qSize").cy;

        public Task<IEnumerable<NxDataPage>> GetDataAsync(AsyncHandle asyncHandle, Func<IEnumerable<NxPage>, IEnumerable<NxPage>> pageTransform)
        {
            // Moving first replaces CurrentPages and raises Changed before the request, so the
            // fetch uses the moved pages.
            MoveCurrentPages(pageTransform);
            return GetDataAsync(asyncHandle);
        }

        public IEnumerable<NxDataPage> GetNextPage()
        {
            return GetData(Pager.Next);
        }

        public IEnumerable<NxDataPage> GetPreviousPage()
        {
            return GetData(Pager.Previous);
        }

        public IEnumerable<NxDataPage> GetFirstPage()
        {
            return GetData(Pager.First);
        }

        public IEnumerable<NxDataPage> GetLastPage()
        {
            // Pager.Last receives the row count read from the layout.
            return GetData(pages => Pager.Last(pages, NumberOfRows));
        }

        public Task<IEnumerable<NxDataPage>> GetNextPageAsync()
        {
            return GetNextPageAsync(null);
        }

        public Task<IEnumerable<NxDataPage>> GetPreviousPageAsync()
        {
            return GetPreviousPageAsync(null);
        }

        public Task<IEnumerable<NxDataPage>> GetFirstPageAsync()
        {
            return GetFirstPageAsync(null);
        }

        public Task<IEnumerable<NxDataPage>> GetLastPageAsync()
        {
            return GetLastPageAsync(null);
        }

        public Task<IEnumerable<NxDataPage>> GetNextPageAsync(AsyncHandle asyncHandle)
        {
            return GetDataAsync(asyncHandle, Pager.Next);
        }

        public Task<IEnumerable<NxDataPage>> GetPreviousPageAsync(AsyncHandle asyncHandle)
        {
            return GetDataAsync(asyncHandle, Pager.Previous);
        }

        public Task<IEnumerable<NxDataPage>> GetFirstPageAsync(AsyncHandle asyncHandle)
        {
            return GetDataAsync(asyncHandle, Pager.First);
        }

        public async Task<IEnumerable<NxDataPage>> GetLastPageAsync(AsyncHandle asyncHandle)
        {
            // The async variant takes the row count from one layout fetch rather than from
            // NumberOfRows.
            var layout = await GetPageableStructureAsync(asyncHandle).ConfigureAwait(false);
            return await GetDataAsync(asyncHandle, pages => Pager.Last(pages, layout.Get<Size>("qSize").cy)).ConfigureAwait(false);
        }

        public IEnumerable<NxCellRows> GetAllData(int pageHeight = 20)
        {
            // The first page spans every column, starting at row 0 and column 0.
            var pageWidth = NumberOfColumns;
            var firstPage = new NxPage
            {
                Height = pageHeight,
                Width = pageWidth,
                Left = 0,
                Top = 0
            };
            return GetAllData(firstPage);
        }

        public IEnumerable<NxCellRows> GetAllData(NxPage initialPage)
        {
            var thisPageSize = initialPage.Height * initialPage.Width;
            // Rejects pages over 10000 cells before any request; 20 rows of 600 columns gives
            // 12000 and throws ArgumentException.
            if (thisPageSize > 10000)
                throw new ArgumentException(string.Format("Page to large {0} * {1} = {2} (maximum size is {3})", initialPage.Width, initialPage.Height, thisPageSize, 10000), nameof(initialPage));
            // Pages are fetched lazily as the result is enumerated; Single() expects exactly one
            // data page per step, matching the one initial page, and its Matrix rows are flattened
            // into one sequence.
            return
                IteratePages(new[] { initialPage }, Pager.Next)
                    .SelectMany(pageSet => pageSet.Single().Matrix);
        }

        public IEnumerable<IEnumerable<NxDataPage>> IteratePages(IEnumerable<NxPage> initialPages,
            Func<IEnumerable<NxPage>, IEnumerable<NxPage>> pageTransform)
        {
            // GetAllPages is an iterator, so nothing runs until enumeration; each step then
            // fetches synchronously through GetDataPages.
            var allPages = GetAllPages(initialPages, pageTransform);
            return allPages.Select(GetDataPages);
        }

        public IEnumerable<Task<IEnumerable<NxDataPage>>> IteratePagesAsync(IEnumerable<NxPage> initialPages,
            Func<IEnumerable<NxPage>, IEnumerable<NxPage>> pageTransform)
        {
            return IteratePagesAsync(null, initialPages, pageTransform);
        }

        public IEnumerable<Task<IEnumerable<NxDataPage>>> IteratePagesAsync(AsyncHandle asyncHandle,
            IEnumerable<NxPage> initialPages, Func<IEnumerable<NxPage>, IEnumerable<NxPage>> pageTransform)
        {
            var allPages = GetAllPages(initialPages, pageTransform);
            return allPages.Select(page => GetDataPagesAsync(asyncHandle, page));
        }

        private IEnumerable<IEnumerable<NxPage>> GetAllPages(IEnumerable<NxPage> initialPages,
            Func<IEnumerable<NxPage>, IEnumerable<NxPage>> pageTransform)
        {
            // Overwrites the pager's own pages, raising Changed; after iteration they are left
            // moved past the data.
            CurrentPages = initialPages.ToArray();
            // Continues while any page still lies inside the data and ends once every page is
            // outside.
            while (OutsideEdge.Any(b => !b))
            {
                // Yields copies, so the yielded pages are separate objects from those a later
                // transform receives.
                yield return CurrentPages
                    .Select(ClonePage).ToArray();
                MoveCurrentPages(pageTransform);
            }
        }

        /// <summary>
        /// Copies only Height, Width, Left and Top.
        /// </summary>
        private static NxPage ClonePage(NxPage page)
        {
            return new NxPage
            {
                Height = page.Height,
                Width = page.Width,
                Left = page.Left,
                Top = page.Top
            };
        }

        public IEnumerable<NxPage> MoveCurrentPages(Func<IEnumerable<NxPage> , IEnumerable<NxPage>>  pageTransform)
        {
            // Runs the transform once, stores the array through the setter, which raises Changed,
            // and returns it.
            return CurrentPages = pageTransform(CurrentPages).ToArray();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sets _disposed so repeated calls do nothing; the container handler is removed only when
        /// disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;
            if (disposing)
                _pagerContainer.Changed -= _pagerContainer_Changed;
            _disposed = true;
        }
    }
}
