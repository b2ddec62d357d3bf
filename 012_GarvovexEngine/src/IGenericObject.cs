using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Garvovex.Engine
{
    /// <summary>
    /// Represents a generic object in Garvovex Sense app.
    /// </summary>
    public interface IGenericObject : IPropertyContainer, IQixClassBase, IDisposable, IChangeNotifier
    {
        #region Child handling **********************************************
        /// <summary>
        /// Creates a new, session-bound generic-object child, that will
        /// be destroyed when the parent object is destroyed or invalidated.
        /// </summary>
        /// <seealso cref="Engine.IDoc.CreateObjectAsync"/>
        /// <param name="prop">Property list for the new generic object.</param>
        /// <param name="propForThis">
        /// If supplied, and the parent is invalidated,
        /// this is the property set which will be used to re-create the
        /// child object.
        /// </param>
        /// <returns>The created generic object.</returns>
        T CreateChild<T>([QixName("qProp")] GenericObjectProperties prop,
            [QixName("qPropForThis")] GenericObjectProperties propForThis = null) where T : GenericObject;

        /// <summary>
        /// Creates a new, session-bound generic-object child, that will
        /// be destroyed when the parent object is destroyed or invalidated.
        /// </summary>
        /// <seealso cref="Engine.IDoc.CreateObjectAsync"/>
        /// <param name="prop">Property list for the new generic object.</param>
        /// <param name="propForThis">
        /// If supplied, and the parent is invalidated,
        /// this is the property set which will be used to re-create the
        /// child object.
        /// </param>
        /// <returns>The created generic object.</returns>
        Task<T> CreateChildAsync<T>([QixName("qProp")] GenericObjectProperties prop,
            [QixName("qPropForThis")] GenericObjectProperties propForThis = null) where T : GenericObject;

        /// <summary>
        /// Creates a new, session-bound generic-object child, that will
        /// be destroyed when the parent object is destroyed or invalidated.
        /// </summary>
        /// <seealso cref="Engine.IDoc.CreateObjectAsync"/>
        /// <param name="prop">Property list for the new generic object.</param>
        /// <param name="propForThis">
        /// If supplied, and the parent is invalidated,
        /// this is the property set which will be used to re-create the
        /// child object.
        /// </param>
        /// <returns>The created generic object.</returns>
        Task<T> CreateChildAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult, [QixName("qProp")] GenericObjectProperties prop,
            [QixName("qPropForThis")] GenericObjectProperties propForThis = null) where T : GenericObject;

        #endregion

        #region Tree navigation *********************************************
        /// <summary>
        /// Gets the number of allowed definition paths (allowed selections).
        /// </summary>
        int DefCount();

        /// <summary>
        /// Gets the number of allowed definition paths (allowed selections).
        /// </summary>
        Task<int> DefCountAsync();

        /// <summary>
        /// Gets the index of the given definition path.
        /// </summary>
        /// <param name="defPath">The definition path.</param>
        /// <returns>Index, or -1 if not found.</returns>
        int IndexOfDefPath(string defPath);

        /// <summary>
        /// Gets the index of the given definition path.
        /// </summary>
        /// <param name="defPath">The definition path.</param>
        /// <returns>Index, or -1 if not found.</returns>
        Task<int> IndexOfDefPathAsync(string defPath);

        /// <summary>
        /// Gets the indices of the given definition paths.
        /// </summary>
        /// <param name="defPaths">The definition paths.</param>
        /// <returns>Indices, or -1 if not found.</returns>
        int[] IndexOfDefPath(string[] defPaths);

        /// <summary>
        /// Gets the indices of the given definition paths.
        /// </summary>
        /// <param name="defPaths">The definition paths.</param>
        /// <returns>Indices, or -1 if not found.</returns>
        Task<int[]> IndexOfDefPathAsync(string[] defPaths);

        /// <summary>
        /// Gets the definition path at the given index.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <returns>The definition path.</returns>
        string DefPathAtIndex(int index);

        /// <summary>
        /// Gets the definition path at the given index.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <returns>The definition path.</returns>
        Task<string> DefPathAtIndexAsync(int index);

        /// <summary>
        /// Gets the definition paths at the given indices.
        /// </summary>
        /// <param name="indexes">Indices.</param>
        /// <returns>The definition paths.</returns>
        string[] DefPathAtIndex(int[] indexes);

        /// <summary>
        /// Gets the definition paths at the given indices.
        /// </summary>
        /// <param name="indexes">Indices.</param>
        /// <returns>The definition paths.</returns>
        Task<string[]> DefPathAtIndexAsync(int[] indexes);

        /// <summary>
        /// Gets the pager for the given HyperCube definition path.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <returns>The pager.</returns>
        HyperCubePager GetHyperCubePager(string path);

        /// <summary>
        /// Gets all HyperCube pagers defined for this object.
        /// </summary>
        /// <returns>All HyperCube pagers.</returns>
        IEnumerable<HyperCubePager> GetAllHyperCubePagers();

        /// <summary>
        /// Gets the pager for the given ListObject definition path.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <returns>The pager.</returns>
        ListObjectPager GetListObjectPager(string path);

        /// <summary>
        /// Gets all ListObject pagers defined for this object.
        /// </summary>
        /// <returns>All ListObject pagers.</returns>
        IEnumerable<ListObjectPager> GetAllListObjectPagers();
        #endregion

        #region Get Layout **************************************************
        /// <summary>
        /// Returns the current layout for the currently valid property
        /// set.If the layout is invalidated during the update, or list of columns,
        /// dimensions, measures or 
        /// cvs found in layout are not equal to previous, returns a new layout
        /// (and throws layout diff events, if applicable)</summary>
        /// <returns>The <see cref="Engine.GenericObjectLayout"/>.</returns>
        GenericObjectLayout GetLayout();

        /// <summary>
        /// Returns the current layout for the currently valid property
        /// set.If the layout is invalidated during the update, or list of columns,
        /// dimensions, measures or 
        /// cvs found in layout are not equal to previous, returns a new layout
        /// (and throws layout diff events, if applicable)</summary>
        /// <returns>The <see cref="Engine.GenericObjectLayout"/>.</returns>
        Task<GenericObjectLayout> GetLayoutAsync();

        /// <summary>
        /// Returns the current layout for the currently valid property
        /// set.If the layout is invalidated during the update, or list of columns,
        /// dimensions, measures or 
        /// cvs found in layout are not equal to previous, returns a new layout
        /// (and throws layout diff events, if applicable)</summary>
        /// <returns>The <see cref="Engine.GenericObjectLayout"/>.</returns>
        Task<GenericObjectLayout> GetLayoutAsync(AsyncHandle asyncHandle);
        #endregion

        #region Data retrieval **********************************************
        /// <summary>
        /// Gets ListObject data (cells) in the given rows and columns.
        /// Rows and columns are defined by one or several pages.
        /// </summary>
        /// <param name="path">Definition path in the generic object.</param>
        /// <param name="pages">Definition of a page in dimension and
        /// measure space.</param>
        /// <returns>List of data pages.</returns>
        IEnumerable<NxDataPage> GetListObjectData(
                [QixName("qPath")] string path,
                [QixName("qPages")] IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets ListObject data (cells) in the given rows and columns.
        /// Rows and columns are defined by one or several pages.
        /// </summary>
        /// <param name="path">Definition path in the generic object.</param>
        /// <param name="pages">Definition of a page in dimension and
        /// measure space.</param>
        /// <returns>List of data pages.</returns>
        Task<IEnumerable<NxDataPage>> GetListObjectDataAsync(
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets ListObject data (cells) in the given rows and columns.
        /// Rows and columns are defined by one or several pages.
        /// </summary>
        /// <param name="path">Definition path in the generic object.</param>
        /// <param name="pages">Definition of a page in dimension and
        /// measure space.</param>
        /// <returns>List of data pages.</returns>
        Task<IEnumerable<NxDataPage>> GetListObjectDataAsync(AsyncHandle asyncHandle,
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages);

        /// <summary>
        /// Overload for callers who need more than the parsed pages: the raw engine Response goes
        /// to onResult and its return value is the task's result. The path and pages arguments
        /// carry the same wire names, qPath and qPages, as the other GetListObjectData overloads,
        /// so the request built is the same and only the decoding of the reply differs.
        /// </summary>
        Task<T> GetListObjectDataAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets HyperCube data (cells) in the given rows and columns.
        /// Rows and columns are defined by one or several pages.
        /// </summary>
        /// <param name="path">Definition path in the generic object.</param>
        /// <param name="pages">Definition of a page in dimension and
        /// measure space.</param>
        /// <returns>List of data pages.</returns>
        IEnumerable<NxDataPage> GetHyperCubeData(
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets HyperCube data (cells) in the given rows and columns.
        /// Rows and columns are defined by one or several pages.
        /// </summary>
        /// <param name="path">Definition path in the generic object.</param>
        /// <param name="pages">Definition of a page in dimension and
        /// measure space.</param>
        /// <returns>List of data pages.</returns>
        Task<IEnumerable<NxDataPage>> GetHyperCubeDataAsync(
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets HyperCube data (cells) in the given rows and columns.
        /// Rows and columns are defined by one or several pages.
        /// </summary>
        /// <param name="path">Definition path in the generic object.</param>
        /// <param name="pages">Definition of a page in dimension and
        /// measure space.</param>
        /// <returns>List of data pages.</returns>
        Task<IEnumerable<NxDataPage>> GetHyperCubeDataAsync(AsyncHandle asyncHandle,
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages);

        /// <summary>
        /// Same shape as the other GetHyperCubeData overloads. The caller supplies onResult to turn
        /// the raw Response into T, so a change to the wire names in the QixName attributes here
        /// must be matched in the typed overloads above, or the two forms will send different
        /// requests.
        /// </summary>
        Task<T> GetHyperCubeDataAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets a "reduced" representation of the data in the HyperCube.
        /// This is useful for, as an example, drawing a line chart at a certain
        /// zoom level.
        /// </summary>
        /// <param name="path">Definition path in the generic object.</param>
        /// <param name="pages">Definition of a page in dimension and
        /// measure space.</param>
        /// <param name="zoomFactor">Zoom factor.</param>
        /// <param name="reductionMode">Reduction mode.</param>
        /// <returns>List of data pages.</returns>
        IEnumerable<NxDataPage> GetHyperCubeReducedData(
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages,
                 [QixName("qZoomFactor")] int zoomFactor,
                 [QixName("qReductionMode")] NxDataReductionMode reductionMode);

        /// <summary>
        /// Gets a "reduced" representation of the data in the HyperCube.
        /// This is useful for, as an example, drawing a line chart at a certain
        /// zoom level.
        /// </summary>
        /// <param name="path">Definition path in the generic object.</param>
        /// <param name="pages">Definition of a page in dimension and
        /// measure space.</param>
        /// <param name="zoomFactor">Zoom factor.</param>
        /// <param name="reductionMode">Reduction mode.</param>
        /// <returns>List of data pages.</returns>
        Task<IEnumerable<NxDataPage>> GetHyperCubeReducedDataAsync(
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages,
                 [QixName("qZoomFactor")] int zoomFactor,
                 [QixName("qReductionMode")] NxDataReductionMode reductionMode);

        /// <summary>
        /// Gets a "reduced" representation of the data in the HyperCube.
        /// This is useful for, as an example, drawing a line chart at a certain
        /// zoom level.
        /// </summary>
        /// <param name="path">Definition path in the generic object.</param>
        /// <param name="pages">Definition of a page in dimension and
        /// measure space.</param>
        /// <param name="zoomFactor">Zoom factor.</param>
        /// <param name="reductionMode">Reduction mode.</param>
        /// <returns>List of data pages.</returns>
        Task<IEnumerable<NxDataPage>> GetHyperCubeReducedDataAsync(AsyncHandle asyncHandle,
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages,
                 [QixName("qZoomFactor")] int zoomFactor,
                 [QixName("qReductionMode")] NxDataReductionMode reductionMode);

        /// <summary>
        /// Generic form of the reduced-data call. zoomFactor and reductionMode have no defaults
        /// here, as in the other overloads, so every caller must pass both. The asyncHandle comes
        /// first and onResult second, which is the order used by every generic overload in this
        /// interface.
        /// </summary>
        Task<T> GetHyperCubeReducedDataAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages,
                 [QixName("qZoomFactor")] int zoomFactor,
                 [QixName("qReductionMode")] NxDataReductionMode reductionMode);

        /// <summary>
        /// Gets pivot data (cells) in the given rows and columns.
        /// Rows and columns are defined by one or several pages.
        /// </summary>
        /// <param name="path">Definition path in the generic object.</param>
        /// <param name="pages">Definition of a page in dimension and
        /// measure space.</param>
        /// <returns>List of pivot data pages.</returns>
        IEnumerable<NxPivotPage> GetHyperCubePivotData(
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets pivot data (cells) in the given rows and columns.
        /// Rows and columns are defined by one or several pages.
        /// </summary>
        /// <param name="path">Definition path in the generic object.</param>
        /// <param name="pages">Definition of a page in dimension and
        /// measure space.</param>
        /// <returns>List of pivot data pages.</returns>
        Task<IEnumerable<NxPivotPage>> GetHyperCubePivotDataAsync(
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets pivot data (cells) in the given rows and columns.
        /// Rows and columns are defined by one or several pages.
        /// </summary>
        /// <param name="path">Definition path in the generic object.</param>
        /// <param name="pages">Definition of a page in dimension and
        /// measure space.</param>
        /// <returns>List of pivot data pages.</returns>
        Task<IEnumerable<NxPivotPage>> GetHyperCubePivotDataAsync(AsyncHandle asyncHandle,
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages);

        /// <summary>
        /// Raw-response form of the pivot data call. The typed overloads return NxPivotPage rather
        /// than NxDataPage, so an onResult written for GetHyperCubeDataAsync cannot simply be
        /// reused here.
        /// </summary>
        Task<T> GetHyperCubePivotDataAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets a data slice of a hypercube.
        /// A data slice is a set of rows and columns from the hypercube,
        /// and in this method the slice is a set shaped like a tree.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="pages">Pages.</param>
        /// <param name="maxNbrCells">Maximum number of cells.</param>
        /// <returns>Stack pages.</returns>
        IEnumerable<NxStackPage> GetHyperCubeStackData(
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages,
                 [QixName("qMaxNbrCells")] int maxNbrCells = 10000);

        /// <summary>
        /// Gets a data slice of a hypercube.
        /// A data slice is a set of rows and columns from the hypercube,
        /// and in this method the slice is a set shaped like a tree.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="pages">Pages.</param>
        /// <param name="maxNbrCells">Maximum number of cells.</param>
        /// <returns>Stack pages.</returns>
        Task<IEnumerable<NxStackPage>> GetHyperCubeStackDataAsync(
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages,
                 [QixName("qMaxNbrCells")] int maxNbrCells = 10000);

        /// <summary>
        /// Gets a data slice of a hypercube.
        /// A data slice is a set of rows and columns from the hypercube,
        /// and in this method the slice is a set shaped like a tree.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="pages">Pages.</param>
        /// <param name="maxNbrCells">Maximum number of cells.</param>
        /// <returns>Stack pages.</returns>
        Task<IEnumerable<NxStackPage>> GetHyperCubeStackDataAsync(AsyncHandle asyncHandle,
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages,
                 [QixName("qMaxNbrCells")] int maxNbrCells = 10000);

        /// <summary>
        /// Raw-response form of the stack data call. maxNbrCells defaults to 10000 in all four
        /// overloads, and that default should stay in step across them so that omitting it gives
        /// the same request whichever form is used.
        /// </summary>
        Task<T> GetHyperCubeStackDataAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages,
                 [QixName("qMaxNbrCells")] int maxNbrCells = 10000);

        /// <summary>
        /// Gets a continuous dimension data slice of a hypercube.
        /// Returns info about the continuous interval, and the values of the continuous range.
        /// </summary>
        /// <param name="path">Definition path in the generic object.</param>
        /// <param name="options">Continuous options.</param>
        /// <param name="reverseSort">Reverse sort.</param>
        /// <returns>Continuous data pages.</returns>
        GetHyperCubeContinuousDataResult GetHyperCubeContinuousData(
                 [QixName("qPath")] string path,
                 [QixName("qOptions")] NxContinuousDataOptions options,
                 [QixName("qReverseSort")] bool reverseSort = false);

        /// <summary>
        /// Gets a continuous dimension data slice of a hypercube.
        /// Returns info about the continuous interval, and the values of the continuous range.
        /// </summary>
        /// <param name="path">Definition path in the generic object.</param>
        /// <param name="options">Continuous options.</param>
        /// <param name="reverseSort">Reverse sort.</param>
        /// <returns>Continuous data pages.</returns>
        Task<GetHyperCubeContinuousDataResult> GetHyperCubeContinuousDataAsync(
                 [QixName("qPath")] string path,
                 [QixName("qOptions")] NxContinuousDataOptions options,
                 [QixName("qReverseSort")] bool reverseSort = false);

        /// <summary>
        /// Gets a continuous dimension data slice of a hypercube.
        /// Returns info about the continuous interval, and the values of the continuous range.
        /// </summary>
        /// <param name="path">Definition path in the generic object.</param>
        /// <param name="options">Continuous options.</param>
        /// <param name="reverseSort">Reverse sort.</param>
        /// <returns>Continuous data pages.</returns>
        Task<GetHyperCubeContinuousDataResult> GetHyperCubeContinuousDataAsync(AsyncHandle asyncHandle,
                 [QixName("qPath")] string path,
                 [QixName("qOptions")] NxContinuousDataOptions options,
                 [QixName("qReverseSort")] bool reverseSort = false);

        /// <summary>
        /// Raw-response form of the continuous data call. reverseSort defaults to false in every
        /// overload. The typed result is a single GetHyperCubeContinuousDataResult rather than a
        /// list of pages, so onResult receives one response covering the whole interval.
        /// </summary>
        Task<T> GetHyperCubeContinuousDataAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
                 [QixName("qPath")] string path,
                 [QixName("qOptions")] NxContinuousDataOptions options,
                 [QixName("qReverseSort")] bool reverseSort = false);

        /// <summary>
        /// Gets a tree structure representation of the hypercube. Nodes that are expanded and its
        /// child nodes are traversed and given uniform space regardless of the depth
        /// of each node. This call also gives invisible and dummy tree nodes that can be
        /// used when you in your application build a mirror tree structure of the HyperCube tree.
        /// </summary>
        /// <param name="path">Path to the hierarchies that can be traversed.</param>
        /// <param name="nodeOptions">The options for each node that will be returned in the hierarchies.</param>
        /// <returns>A tree data set of <see cref="Engine.NxTreeNode"/>.</returns>
        IEnumerable<NxTreeNode> GetHyperCubeTreeData(
                 [QixName("qPath")] string path,
                 [QixName("qNodeOptions")] NxTreeDataOption nodeOptions = null);

        /// <summary>
        /// Gets a tree structure representation of the hypercube. Nodes that are expanded and its
        /// child nodes are traversed and given uniform space regardless of the depth
        /// of each node. This call also gives invisible and dummy tree nodes that can be
        /// used when you in your application build a mirror tree structure of the HyperCube tree.
        /// </summary>
        /// <param name="path">Path to the hierarchies that can be traversed.</param>
        /// <param name="nodeOptions">The options for each node that will be returned in the hierarchies.</param>
        /// <returns>A tree data set of <see cref="Engine.NxTreeNode"/>.</returns>
        Task<IEnumerable<NxTreeNode>> GetHyperCubeTreeDataAsync(
                 [QixName("qPath")] string path,
                 [QixName("qNodeOptions")] NxTreeDataOption nodeOptions = null);

        /// <summary>
        /// Gets a tree structure representation of the hypercube. Nodes that are expanded and its
        /// child nodes are traversed and given uniform space regardless of the depth
        /// of each node. This call also gives invisible and dummy tree nodes that can be
        /// used when you in your application build a mirror tree structure of the HyperCube tree.
        /// </summary>
        /// <param name="path">Path to the hierarchies that can be traversed.</param>
        /// <param name="nodeOptions">The options for each node that will be returned in the hierarchies.</param>
        /// <returns>A tree data set of <see cref="Engine.NxTreeNode"/>.</returns>
        Task<IEnumerable<NxTreeNode>> GetHyperCubeTreeDataAsync(AsyncHandle asyncHandle,
                 [QixName("qPath")] string path,
                 [QixName("qNodeOptions")] NxTreeDataOption nodeOptions = null);

        /// <summary>
        /// Raw-response form of the tree data call. nodeOptions may be left null, as in the other
        /// overloads, and is then sent under qNodeOptions with no value.
        /// </summary>
        Task<T> GetHyperCubeTreeDataAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
                 [QixName("qPath")] string path,
                 [QixName("qNodeOptions")] NxTreeDataOption nodeOptions = null);

        /// <summary>
        /// 	Gets HyperCube data in the given rows and columns. The rows and
        /// columns are defined by one or several pages. The pages are data
        /// placeholders usually in the dimension and measure space, but can also
        /// be a pivot area. In addition, only quadratic areas are calculated
        /// when using this function. If other shapes are need, use GetHyperCubeData.
        /// </summary>
        /// <param name="path">Definition path in the generic object.</param>
        /// <param name="pages">Definition of a page in dimension and
        /// measure space.</param>
        /// <param name="viewport">Specifies the viewport.</param>
        /// <param name="dataRanges">
        /// Specifies if the returned matrix should contain smaller inner
        /// quadratic areas, these functioning as data levels.
        /// </param>
        /// <param name="maxNbrCells">Maximum number of cells.</param>
        /// <param name="queryLevel">Query level.</param>
        /// <param name="binningMethod">Binning method.</param>
        /// <returns>List of data pages.</returns>
        IEnumerable<NxDataPage> GetHyperCubeBinnedData(
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages,
                 [QixName("qViewport")] NxViewPort viewport,
                 [QixName("qDataRanges")] IEnumerable<NxDataAreaPage> dataRanges,
                 [QixName("qMaxNbrCells")] int maxNbrCells,
                 [QixName("qQueryLevel")] int queryLevel,
                 [QixName("qBinningMethod")] int binningMethod);

        /// <summary>
        /// 	Gets HyperCube data in the given rows and columns. The rows and
        /// columns are defined by one or several pages. The pages are data
        /// placeholders usually in the dimension and measure space, but can also
        /// be a pivot area. In addition, only quadratic areas are calculated
        /// when using this function. If other shapes are need, use GetHyperCubeData.
        /// </summary>
        /// <param name="path">Definition path in the generic object.</param>
        /// <param name="pages">Definition of a page in dimension and
        /// measure space.</param>
        /// <param name="viewport">Specifies the viewport.</param>
        /// <param name="dataRanges">
        /// Specifies if the returned matrix should contain smaller inner
        /// quadratic areas, these functioning as data levels.
        /// </param>
        /// <param name="maxNbrCells">Maximum number of cells.</param>
        /// <param name="queryLevel">Query level.</param>
        /// <param name="binningMethod">Binning method.</param>
        /// <returns>List of data pages.</returns>
        Task<IEnumerable<NxDataPage>> GetHyperCubeBinnedDataAsync(
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages,
                 [QixName("qViewport")] NxViewPort viewport,
                 [QixName("qDataRanges")] IEnumerable<NxDataAreaPage> dataRanges,
                 [QixName("qMaxNbrCells")] int maxNbrCells,
                 [QixName("qQueryLevel")] int queryLevel,
                 [QixName("qBinningMethod")] int binningMethod);

        /// <summary>
        /// 	Gets HyperCube data in the given rows and columns. The rows and
        /// columns are defined by one or several pages. The pages are data
        /// placeholders usually in the dimension and measure space, but can also
        /// be a pivot area. In addition, only quadratic areas are calculated
        /// when using this function. If other shapes are need, use GetHyperCubeData.
        /// </summary>
        /// <param name="path">Definition path in the generic object.</param>
        /// <param name="pages">Definition of a page in dimension and
        /// measure space.</param>
        /// <param name="viewport">Specifies the viewport.</param>
        /// <param name="dataRanges">
        /// Specifies if the returned matrix should contain smaller inner
        /// quadratic areas, these functioning as data levels.
        /// </param>
        /// <param name="maxNbrCells">Maximum number of cells.</param>
        /// <param name="queryLevel">Query level.</param>
        /// <param name="binningMethod">Binning method.</param>
        /// <returns>List of data pages.</returns>
        Task<IEnumerable<NxDataPage>> GetHyperCubeBinnedDataAsync(AsyncHandle asyncHandle,
                 [QixName("qPath")] string path,
                 [QixName("qPages")] IEnumerable<NxPage> pages,
                 [QixName("qViewport")] NxViewPort viewport,
                 [QixName("qDataRanges")] IEnumerable<NxDataAreaPage> dataRanges,
                 [QixName("qMaxNbrCells")] int maxNbrCells,
                 [QixName("qQueryLevel")] int queryLevel,
                 [QixName("qBinningMethod")] int binningMethod);

        /// <summary>
        /// Raw-response form of the binned data call. All seven data arguments are required here,
        /// with no defaults. binningMethod and queryLevel are plain ints, so the compiler does not
        /// check that the values passed are ones the engine accepts.
        /// </summary>
        Task<T> GetHyperCubeBinnedDataAsync<T>(AsyncHandle asyncHandle,
                    Func<Communication.IO.Response, T> onResult,
                    [QixName("qPath")] string path,
                    [QixName("qPages")] IEnumerable<NxPage> pages,
                    [QixName("qViewport")] NxViewPort viewport,
                    [QixName("qDataRanges")] IEnumerable<NxDataAreaPage> dataRanges,
                    [QixName("qMaxNbrCells")] int maxNbrCells,
                    [QixName("qQueryLevel")] int queryLevel,
                    [QixName("qBinningMethod")] int binningMethod);

        #endregion

        #region Property patching ************************************
        /// <summary>
        /// 	Changes properties defined by the <see cref="Engine.GenericObjectProperties"/>.
        /// If <paramref name="softPatch"/> is set to <c>true</c>, soft patches
        /// can be set and removed multiple times during a session without
        /// triggering a validation process with the back end.
        ///
        /// In order to get the latest property set after a
        /// <see cref="Engine.IGenericObject.ApplyPatchesAsync"/> call, use the
        /// <see cref="Engine.IGenericObject.GetEffectiveProperties"/> method to
        /// retreieve the latest committed property set from the server.
        /// </summary>
        /// <seealso cref="Engine.IGenericObject.GetEffectiveProperties"/>.
        /// <param name="softPatch">
        /// Soft patches can be set and removed multiple times during a session without triggering
        /// a validation process with the back end. Layout and object interfaces are updated to reflect the changes.
        /// No hard change to the object itself should occur.
        /// Use when object is presented in a selection listbox, for instance.
        /// </param>
        /// <param name="patches">List of patches to apply.</param>
        void ApplyPatches(
                 [QixName("qPatches")] IEnumerable<NxPatch> patches,
                 [QixName("qSoftPatch")] bool softPatch = false);

        /// <summary>
        /// Changes properties defined by the <see cref="Engine.GenericObjectProperties"/>.
        /// If <paramref name="softPatch" /> is set to <c>true</c>, soft patches
        /// can be set and removed multiple times during a session without
        /// triggering a validation process with the back end.
        ///
        /// In order to get the latest property set after a
        /// <see cref="Engine.IGenericObject.ApplyPatchesAsync" /> call, use the
        /// <see cref="Engine.IGenericObject.GetEffectiveProperties" /> method to
        /// retreieve the latest committed property set from the server.
        /// </summary>
        /// <seealso cref="Engine.IGenericObject.GetEffectiveProperties"/>.
        /// <param name="softPatch">
        /// Soft patches can be set and removed multiple times during a session without triggering
        /// a validation process with the back end. Layout and object interfaces are updated to reflect the changes.
        /// No hard change to the object itself should occur.
        /// Use when object is presented in a selection listbox, for instance.
        /// </param>
        /// <param name="patches">List of patches to apply.</param>
        Task ApplyPatchesAsync(
                 [QixName("qPatches")] IEnumerable<NxPatch> patches,
                 [QixName("qSoftPatch")] bool softPatch = false);

        /// <summary>
        /// Changes properties defined by the <see cref="Engine.GenericObjectProperties"/>.
        /// If <paramref name="softPatch" /> is set to <c>true</c>, soft patches
        /// can be set and removed multiple times during a session without
        /// triggering a validation process with the back end.
        ///
        /// In order to get the latest property set after a
        /// <see cref="Engine.IGenericObject.ApplyPatchesAsync" /> call, use the
        /// <see cref="Engine.IGenericObject.GetEffectiveProperties" /> method to
        /// retreieve the latest committed property set from the server.
        /// </summary>
        /// <seealso cref="Engine.IGenericObject.GetEffectiveProperties"/>.
        /// <param name="softPatch">
        /// Soft patches can be set and removed multiple times during a session without triggering
        /// a validation process with the back end. Layout and object interfaces are updated to reflect the changes.
        /// No hard change to the object itself should occur.
        /// Use when object is presented in a selection listbox, for instance.
        /// </param>
        /// <param name="patches">List of patches to apply.</param>
        Task ApplyPatchesAsync(AsyncHandle asyncHandle,
                 [QixName("qPatches")] IEnumerable<NxPatch> patches,
                 [QixName("qSoftPatch")] bool softPatch = false);

        /// <summary>
        /// Resets all potential soft patches done previously, though
        /// to no avail if there have been new property set changes
        /// after the soft patch call </summary>
        /// <seealso cref="ApplyPatches"/>.
        void ClearSoftPatches();

        /// <summary>
        /// Resets all potential soft patches done previously, though
        /// to no avail if there have been new property set changes
        /// after the soft patch call </summary>
        /// <seealso cref="ApplyPatchesAsync"/>.
        Task ClearSoftPatchesAsync();

        /// <summary>
        /// Resets all potential soft patches done previously, though
        /// to no avail if there have been new property set changes
        /// after the soft patch call </summary>
        /// <seealso cref="ApplyPatchesAsync"/>.
        Task ClearSoftPatchesAsync(AsyncHandle asyncHandle);
        #endregion

        #region HyperCube & List properties *********************************
        /// <summary>
        /// Sets the full <see cref="Engine.GenericObjectProperties"/> for the
        /// object. This includes overriding any defaults that the generic object
        /// provider has given. Defaults usually occur with embedded objects, so
        /// try taking special care of HyperCubeDef- or ListObjectDef properties
        /// so not to override the default set.
        ///
        /// In order to get the latest property set after a
        /// <see cref="Engine.IGenericObject.SetPropertiesAsync"/> call, use the
        /// <see cref="Engine.IGenericObject.GetEffectiveProperties"/> method to
        /// retreieve the latest committed property set from the server.
        /// </summary>
        /// <seealso cref="Engine.IGenericObject.GetEffectiveProperties"/>
        /// <param name="prop">
        /// The property tree defined by <see cref="Engine.GenericObjectProperties"/>.
        /// </param>
        void SetProperties(
                [QixName("qProp")] GenericObjectProperties prop);

        /// <summary>
        /// Sets the full <see cref="Engine.GenericObjectProperties"/> for the
        /// object. This includes overriding any defaults that the generic object
        /// provider has given. Defaults usually occur with embedded objects, so
        /// try taking special care of HyperCubeDef- or ListObjectDef properties
        /// so not to override the default set.
        ///
        /// In order to get the latest property set after a
        /// <see cref="Engine.IGenericObject.SetPropertiesAsync"/> call, use the
        /// <see cref="Engine.IGenericObject.GetEffectiveProperties"/> method to
        /// retreieve the latest committed property set from the server.
        /// </summary>
        /// <seealso cref="Engine.IGenericObject.GetEffectiveProperties"/>
        /// <param name="prop">
        /// The property tree defined by <see cref="Engine.GenericObjectProperties"/>.
        /// </param>
        Task SetPropertiesAsync(
                [QixName("qProp")] GenericObjectProperties prop);

        /// <summary>
        /// Sets the full <see cref="Engine.GenericObjectProperties"/> for the
        /// object. This includes overriding any defaults that the generic object
        /// provider has given. Defaults usually occur with embedded objects, so
        /// try taking special care of HyperCubeDef- or ListObjectDef properties
        /// so not to override the default set.
        ///
        /// In order to get the latest property set after a
        /// <see cref="Engine.IGenericObject.SetPropertiesAsync"/> call, use the
        /// <see cref="Engine.IGenericObject.GetEffectiveProperties"/> method to
        /// retreieve the latest committed property set from the server.
        /// </summary>
        /// <seealso cref="Engine.IGenericObject.GetEffectiveProperties"/>
        /// <param name="prop">
        /// The property tree defined by <see cref="Engine.GenericObjectProperties"/>.
        /// </param>
        Task SetPropertiesAsync(AsyncHandle asyncHandle,
                [QixName("qProp")] GenericObjectProperties prop);

        #region HyperCube property sets *************************************
        /// <summary>
        /// Returns the <see cref="Engine.GenericObjectProperties"/> set
        /// for the object, or the default sets from the generic object provider
        /// if there is no property set defined.
        /// </summary>
        /// <seealso cref="Engine.IGenericObject.GetEffectiveProperties"/>.
        /// <returns>Resulting property set.</returns>
        GenericObjectProperties GetProperties();

        /// <summary>
        /// Returns the <see cref="Engine.GenericObjectProperties"/> set
        /// for the object, or the default sets from the generic object provider
        /// if there is no property set defined.
        /// </summary>
        /// <seealso cref="Engine.IGenericObject.GetEffectiveProperties"/>.
        /// <returns>Resulting property set.</returns>
        Task<GenericObjectProperties> GetPropertiesAsync();

        /// <summary>
        /// Returns the <see cref="Engine.GenericObjectProperties"/> set
        /// for the object, or the default sets from the generic object provider
        /// if there is no property set defined.
        /// </summary>
        /// <seealso cref="Engine.IGenericObject.GetEffectiveProperties"/>.
        /// <returns>Resulting property set.</returns>
        Task<GenericObjectProperties> GetPropertiesAsync(AsyncHandle asyncHandle);

        /// <summary>
        /// In view of the backend, this method returns the
        /// latest committed property set for the generic object.
        /// </summary>
        /// <seealso cref="Engine.IGenericObject.GetProperties"/>.
        /// <returns>Resulting property set.</returns>
        GenericObjectProperties GetEffectiveProperties();

        /// <summary>
        /// In view of the backend, this method returns the
        /// latest committed property set for the generic object.
        /// </summary>
        /// <seealso cref="Engine.IGenericObject.GetProperties"/>.
        /// <returns>Resulting property set.</returns>
        Task<GenericObjectProperties> GetEffectivePropertiesAsync();

        /// <summary>
        /// In view of the backend, this method returns the
        /// latest committed property set for the generic object.
        /// </summary>
        /// <seealso cref="Engine.IGenericObject.GetProperties"/>.
        /// <returns>Resulting property set.</returns>
        Task<GenericObjectProperties> GetEffectivePropertiesAsync(AsyncHandle asyncHandle);

        /// <summary>
        /// Raw-response form of GetEffectiveProperties, the call the patching and SetProperties
        /// comments above point to for reading back the committed property set. It takes no request
        /// arguments, so onResult receives only the reply.
        /// </summary>
        Task<T> GetEffectivePropertiesAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult);

        /// <summary>
        /// Sets a complete <see cref="Engine.GenericObjectEntry"/> by the family tree,
        /// including the meta data.
        ///
        /// In order to get the latest property set after a
        /// <see cref="Engine.IGenericObject.SetFullPropertyTreeAsync"/>
        /// call, use the <see cref="Engine.IGenericObject.GetFullPropertyTree"/>
        /// method to retreieve the latest committed property tree from the server.
        /// </summary>
        /// <param name="propEntry">Property entry to set.</param>
        void SetFullPropertyTree(
                [QixName("qPropEntry")] GenericObjectEntry propEntry);

        /// <summary>
        /// Sets a complete <see cref="Engine.GenericObjectEntry"/> by the family tree,
        /// including the meta data.
        ///
        /// In order to get the latest property set after a
        /// <see cref="Engine.IGenericObject.SetFullPropertyTreeAsync"/>
        /// call, use the <see cref="Engine.IGenericObject.GetFullPropertyTree"/>
        /// method to retreieve the latest committed property tree from the server.
        /// </summary>
        /// <param name="propEntry">Property entry to set.</param>
        Task SetFullPropertyTreeAsync(
                [QixName("qPropEntry")] GenericObjectEntry propEntry);

        /// <summary>
        /// Sets a complete <see cref="Engine.GenericObjectEntry"/> by the family tree,
        /// including the meta data.
        ///
        /// In order to get the latest property set after a
        /// <see cref="Engine.IGenericObject.SetFullPropertyTreeAsync"/>
        /// call, use the <see cref="Engine.IGenericObject.GetFullPropertyTree"/>
        /// method to retreieve the latest committed property tree from the server.
        /// </summary>
        /// <param name="propEntry">Property entry to set.</param>
        Task SetFullPropertyTreeAsync(AsyncHandle asyncHandle,
                [QixName("qPropEntry")] GenericObjectEntry propEntry);

        /// <summary>
        /// Gets the full <see cref="Engine.GenericObjectEntry"/> by the family tree,
        /// including the meta data.
        /// </summary>
        /// <returns>A complete <see cref="Engine.GenericObjectEntry"/>.</returns>
        GenericObjectEntry GetFullPropertyTree();

        /// <summary>
        /// Gets the full <see cref="Engine.GenericObjectEntry"/> by the family tree,
        /// including the meta data.
        /// </summary>
        /// <returns>A complete <see cref="Engine.GenericObjectEntry"/>.</returns>
        Task<GenericObjectEntry> GetFullPropertyTreeAsync();

        /// <summary>
        /// Gets the full <see cref="Engine.GenericObjectEntry"/> by the family tree,
        /// including the meta data.
        /// </summary>
        /// <returns>A complete <see cref="Engine.GenericObjectEntry"/>.</returns>
        Task<GenericObjectEntry> GetFullPropertyTreeAsync(AsyncHandle asyncHandle);

        /// <summary>
        /// Raw-response form of GetFullPropertyTree, the read-back counterpart named in the
        /// SetFullPropertyTree comments. Only the reply reaches onResult.
        /// </summary>
        Task<T> GetFullPropertyTreeAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult);

        /// <summary>
        /// Gets the <see cref="Engine.NxInfo"/> for this generic object.
        /// </summary>
        /// <returns>The generic object info.</returns>
        NxInfo GetInfo();

        /// <summary>
        /// The object's id and type, as its layout gives them.
        /// </summary>
        NxInfo Info { get; }

        /// <summary>
        /// Gets the <see cref="Engine.NxInfo"/> for this generic object.
        /// </summary>
        /// <returns>The generic object info.</returns>
        Task<NxInfo> GetInfoAsync();

        /// <summary>
        /// Gets the <see cref="Engine.NxInfo"/> for this generic object.
        /// </summary>
        /// <returns>The generic object info.</returns>
        Task<NxInfo> GetInfoAsync(AsyncHandle asyncHandle);

        /// <summary>
        /// Raw-response form of GetInfo. Only the reply reaches onResult.
        /// </summary>
        Task<T> GetInfoAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult);

        #endregion
        #endregion

        #region Export **************************************
        /// <summary>
        /// Clear selections in a HyperCube object or ListObject.
        /// </summary>
        /// <seealso cref="Engine.IGenericObject.ClearSelectionsAsync"/>
        /// <param name="path">Path.</param>
        /// <param name="colIndices">Col indices.</param>
        void ClearSelections(
            [QixName("qPath")] string path,
            [QixName("qColIndices")] IEnumerable<int> colIndices = null);

        /// <summary>
        /// Clear selections in a HyperCube object or ListObject.
        /// </summary>
        /// <seealso cref="Engine.IGenericObject.ClearSelections"/>
        /// <param name="path">Path.</param>
        /// <param name="colIndices">Col indices.</param>
        Task ClearSelectionsAsync(
            [QixName("qPath")] string path,
            [QixName("qColIndices")] IEnumerable<int> colIndices = null);

        /// <summary>
        /// Clear selections in a HyperCube object or ListObject.
        /// </summary>
        /// <seealso cref="Engine.IGenericObject.ClearSelections"/>
        /// <param name="path">Path.</param>
        /// <param name="colIndices">Col indices.</param>
        Task ClearSelectionsAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qColIndices")] IEnumerable<int> colIndices = null);

        /// <summary>
        /// Exports data from a HyperCube object or ListObject, to a CSV file (Excel
        /// later, if so desired)</summary>
        /// <seealso cref="Engine.IGenericObject.ExportDataAsync"/>
        /// <param name="fileType">File type.</param>
        /// <param name="path">Path.</param>
        /// <param name="fileName">File name.</param>
        /// <param name="exportState">What to export.</param>
        /// <param name="serveOnce">Serve once.</param>
        /// <returns>Relative path to the exported file.</returns>
        ExportDataResult ExportData(
            [QixName("qFileType")] NxExportFileType fileType,
            [QixName("qPath")] string path = null,
            [QixName("qFileName")] string fileName = null,
            [QixName("qExportState")] NxExportState exportState = NxExportState.EXPORT_ALL,
            [QixName("qServeOnce")] bool serveOnce = false);

        /// <summary>
        /// Exports data from a HyperCube object or ListObject, to a CSV file (Excel
        /// later, if so desired)</summary>
        /// <seealso cref="Engine.IGenericObject.ExportData"/>
        /// <param name="fileType">File type.</param>
        /// <param name="path">Path.</param>
        /// <param name="fileName">File name.</param>
        /// <param name="exportState">What to export.</param>
        /// <param name="serveOnce">Serve once.</param>
        /// <returns>Relative path to the exported file.</returns>
        Task<ExportDataResult> ExportDataAsync(
            [QixName("qFileType")] NxExportFileType fileType,
            [QixName("qPath")] string path = null,
            [QixName("qFileName")] string fileName = null,
            [QixName("qExportState")] NxExportState exportState = NxExportState.EXPORT_ALL,
            [QixName("qServeOnce")] bool serveOnce = false);

        /// <summary>
        /// Exports data from a HyperCube object or ListObject, to a CSV file (Excel
        /// later, if so desired)</summary>
        /// <seealso cref="Engine.IGenericObject.ExportData"/>
        /// <param name="fileType">File type.</param>
        /// <param name="path">Path.</param>
        /// <param name="fileName">File name.</param>
        /// <param name="exportState">What to export.</param>
        /// <param name="serveOnce">Serve once.</param>
        /// <returns>Relative path to the exported file.</returns>
        Task<ExportDataResult> ExportDataAsync(AsyncHandle asyncHandle,
            [QixName("qFileType")] NxExportFileType fileType,
            [QixName("qPath")] string path = null,
            [QixName("qFileName")] string fileName = null,
            [QixName("qExportState")] NxExportState exportState = NxExportState.EXPORT_ALL,
            [QixName("qServeOnce")] bool serveOnce = false);
        /// <summary>
        /// Raw-response form of the export call. fileType is the only required data argument. path
        /// and fileName default to null, exportState defaults to NxExportState.EXPORT_ALL, and
        /// serveOnce defaults to false, matching the three other ExportData overloads.
        /// </summary>
        Task<T> ExportDataAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
            [QixName("qFileType")] NxExportFileType fileType,
            [QixName("qPath")] string path = null,
            [QixName("qFileName")] string fileName = null,
            [QixName("qExportState")] NxExportState exportState = NxExportState.EXPORT_ALL,
            [QixName("qServeOnce")] bool serveOnce = false);

        #endregion

        #region Selections ************************************
        /// <summary>
        /// Selects (or deselects, if desired) from one or several
        /// values in the ListObject
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="values">Values.</param>
        /// <param name="toggleMode">Toggle mode</param>
        /// <param name="softLock">
        /// Defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <seealso cref="SelectListObjectValuesAsync"/>
        /// <returns>
        /// True if successful (no AccessDeniedException).
        /// </returns>
        bool SelectListObjectValues(
            [QixName("qPath")] string path,
            [QixName("qValues")] IEnumerable<int> values,
            [QixName("qToggleMode")] bool toggleMode,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Selects (or deselects, if desired) from one or several
        /// values in the ListObject
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="values">Values.</param>
        /// <param name="toggleMode">Toggle mode</param>
        /// <param name="softLock">
        /// Defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <seealso cref="SelectListObjectValues"/>
        /// <returns>
        /// True if successful (no AccessDeniedException).
        /// </returns>
        Task<bool> SelectListObjectValuesAsync(
            [QixName("qPath")] string path,
            [QixName("qValues")] IEnumerable<int> values,
            [QixName("qToggleMode")] bool toggleMode,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Selects (or deselects, if desired) from one or several
        /// values in the ListObject
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="values">Values.</param>
        /// <param name="toggleMode">Toggle mode</param>
        /// <param name="softLock">
        /// Defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <seealso cref="SelectListObjectValues"/>
        /// <returns>
        /// True if successful (no AccessDeniedException).
        /// </returns>
        Task<bool> SelectListObjectValuesAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qValues")] IEnumerable<int> values,
            [QixName("qToggleMode")] bool toggleMode,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Raw-response form of the list value selection. toggleMode has no default and must always
        /// be given. softLock defaults to false, as in the typed overloads.
        /// </summary>
        Task<T> SelectListObjectValuesAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
            [QixName("qPath")] string path,
            [QixName("qValues")] IEnumerable<int> values,
            [QixName("qToggleMode")] bool toggleMode,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Selects the possible values in a ListObject.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <seealso cref="SelectListObjectPossibleAsync"/>
        /// <param name="softLock"> 
        /// This parameter defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <remarks>
        /// The selection can cause qIntermediateLockedInfo to be revealed instead of the
        /// actual values if the selection is done to a field that would exclude one or several fields
        /// that are locked. In that case, an inverted selection has to be made with <see cref="SelectListObjectExcluded"/>
        /// to be granted access to the desired values.
        /// </remarks>
        /// <returns>
        /// True if successful (no AccessDeniedException).
        /// </returns>
        bool SelectListObjectPossible(
            [QixName("qPath")] string path,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Selects the possible values in a ListObject.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <seealso cref="SelectListObjectPossible"/>
        /// <param name="softLock"> 
        /// This parameter defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <remarks>
        /// The selection can cause qIntermediateLockedInfo to be revealed instead of the
        /// actual values if the selection is done to a field that would exclude one or several fields
        /// that are locked. In that case, an inverted selection has to be made with <see cref="SelectListObjectExcludedAsync"/>
        /// to be granted access to the desired values.
        /// </remarks>
        /// <returns>
        /// True if successful (no AccessDeniedException).
        /// </returns>
        Task<bool> SelectListObjectPossibleAsync(
            [QixName("qPath")] string path,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Selects the possible values in a ListObject.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <seealso cref="SelectListObjectPossible"/>
        /// <param name="softLock"> 
        /// This parameter defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <remarks>
        /// The selection can cause qIntermediateLockedInfo to be revealed instead of the
        /// actual values if the selection is done to a field that would exclude one or several fields
        /// that are locked. In that case, an inverted selection has to be made with <see cref="SelectListObjectExcludedAsync"/>
        /// to be granted access to the desired values.
        /// </remarks>
        /// <returns>
        /// True if successful (no AccessDeniedException).
        /// </returns>
        Task<bool> SelectListObjectPossibleAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Raw-response form of selecting possible values. onResult sees the reply before any
        /// conversion to the bool that the typed overloads return.
        /// </summary>
        Task<T> SelectListObjectPossibleAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
            [QixName("qPath")] string path,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Selects the excluded values in a ListObject. This is applicable 
        /// to normal Garvovex Sense listboxes too.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <seealso cref="SelectListObjectExcludedAsync"/>
        /// <param name="softLock"> 
        /// This parameter defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <returns>
        /// True if successful (no AccessDeniedException).
        /// </returns>
        bool SelectListObjectExcluded(
            [QixName("qPath")] string path,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Selects the excluded values in a ListObject. This is applicable 
        /// to normal Garvovex Sense listboxes too.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <seealso cref="SelectListObjectExcluded"/>
        /// <param name="softLock"> 
        /// This parameter defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <returns>
        /// True if successful (no AccessDeniedException).
        /// </returns>
        Task<bool> SelectListObjectExcludedAsync(
            [QixName("qPath")] string path,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Selects the excluded values in a ListObject. This is applicable 
        /// to normal Garvovex Sense listboxes too.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <seealso cref="SelectListObjectExcluded"/>
        /// <param name="softLock"> 
        /// This parameter defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <returns>
        /// True if successful (no AccessDeniedException).
        /// </returns>
        Task<bool> SelectListObjectExcludedAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Raw-response form of selecting excluded values. It takes the same path and softLock
        /// arguments, with the same defaults, as the typed overloads.
        /// </summary>
        Task<T> SelectListObjectExcludedAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
            [QixName("qPath")] string path,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Selects the alternate/optional values in a ListObject.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <seealso cref="SelectListObjectAlternativeAsync"/>
        /// <param name="softLock"> 
        /// This parameter defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <returns>
        /// True if successful (no AccessDeniedException).
        /// </returns>
        bool SelectListObjectAlternative(
            [QixName("qPath")] string path,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Selects the alternate/optional values in a ListObject.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <seealso cref="SelectListObjectAlternative"/>
        /// <param name="softLock"> 
        /// This parameter defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <returns>
        /// True if successful (no AccessDeniedException).
        /// </returns>
        Task<bool> SelectListObjectAlternativeAsync(
            [QixName("qPath")] string path,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Selects the alternate/optional values in a ListObject.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <seealso cref="SelectListObjectAlternative"/>
        /// <param name="softLock"> 
        /// This parameter defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <returns>
        /// True if successful (no AccessDeniedException).
        /// </returns>
        Task<bool> SelectListObjectAlternativeAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Raw-response form of the alternative selection. Its arguments and defaults match the
        /// typed overloads.
        /// </summary>
        Task<T> SelectListObjectAlternativeAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
            [QixName("qPath")] string path,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Selects all values in a ListObject.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <seealso cref="SelectListObjectAllAsync"/>
        /// <param name="softLock"> 
        /// This parameter defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <returns>
        /// True if successful (no AccessDeniedException).
        /// </returns>
        bool SelectListObjectAll(
            [QixName("qPath")] string path,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Selects all values in a ListObject.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <seealso cref="SelectListObjectAll"/>
        /// <param name="softLock"> 
        /// This parameter defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <returns>
        /// True if successful (no AccessDeniedException).
        /// </returns>
        Task<bool> SelectListObjectAllAsync(
            [QixName("qPath")] string path,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Selects all values in a ListObject.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <seealso cref="SelectListObjectAll"/>
        /// <param name="softLock"> 
        /// This parameter defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <returns>
        /// True if successful (no AccessDeniedException).
        /// </returns>
        Task<bool> SelectListObjectAllAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Raw-response form of select-all. Its arguments and defaults match the typed overloads.
        /// </summary>
        Task<T> SelectListObjectAllAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
            [QixName("qPath")] string path,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Makes a continuous range selection in a ListObject.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="ranges">Ranges to select.</param>
        /// <seealso cref="SelectListObjectContinuousRangeAsync"/>
        /// <param name="softLock"> 
        /// This parameter defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <returns>
        /// True if successful (no AccessDeniedException).
        /// </returns>
        bool SelectListObjectContinuousRange(
            [QixName("qPath")] string path,
            [QixName("qRanges")] IEnumerable<Range> ranges,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Makes a continuous range selection in a ListObject.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="ranges">Ranges to select.</param>
        /// <seealso cref="SelectListObjectContinuousRange"/>
        /// <param name="softLock"> 
        /// This parameter defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <returns>
        /// True if successful (no AccessDeniedException).
        /// </returns>
        Task<bool> SelectListObjectContinuousRangeAsync(
            [QixName("qPath")] string path,
            [QixName("qRanges")] IEnumerable<Range> ranges,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Makes a continuous range selection in a ListObject.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="ranges">Ranges to select.</param>
        /// <seealso cref="SelectListObjectContinuousRange"/>
        /// <param name="softLock"> 
        /// This parameter defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <returns>
        /// True if successful (no AccessDeniedException).
        /// </returns>
        Task<bool> SelectListObjectContinuousRangeAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qRanges")] IEnumerable<Range> ranges,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Raw-response form of the continuous range selection on a list object. ranges is an
        /// IEnumerable of Range. The hypercube equivalent further down takes
        /// NxContinuousRangeSelectInfo instead, so the two are not interchangeable.
        /// </summary>
        Task<T> SelectListObjectContinuousRangeAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
            [QixName("qPath")] string path,
            [QixName("qRanges")] IEnumerable<Range> ranges,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Begins a new search with the given match string limiting the values
        /// available. This match string can use asterisk (*) as wild character for zero or
        /// more characters and question mark (?) as wild character for one character.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="match">Match string.</param>
        /// <returns>
        /// True if successful (no <see cref="Engine.Errors.AccessDeniedException"/>).
        /// </returns>
        bool SearchListObjectFor(
            [QixName("qPath")] string path,
            [QixName("qMatch")] string match);

        /// <summary>
        /// Begins a new search with the given match string limiting the values
        /// available. This match string can use asterisk (*) as wild character for zero or
        /// more characters and question mark (?) as wild character for one character.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="match">Match string.</param>
        /// <returns>
        /// True if successful (no <see cref="Engine.Errors.AccessDeniedException"/>).
        /// </returns>
        Task<bool> SearchListObjectForAsync(
                    [QixName("qPath")] string path,
                    [QixName("qMatch")] string match);

        /// <summary>
        /// Begins a new search with the given match string limiting the values
        /// available. This match string can use asterisk (*) as wild character for zero or
        /// more characters and question mark (?) as wild character for one character.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="match">Match string.</param>
        /// <returns>
        /// True if successful (no <see cref="Engine.Errors.AccessDeniedException"/>).
        /// </returns>
        Task<bool> SearchListObjectForAsync(AsyncHandle asyncHandle,
                    [QixName("qPath")] string path,
                    [QixName("qMatch")] string match);

        /// <summary>
        /// Raw-response form of starting a list search. match is sent as given under qMatch, so the
        /// wildcard rules described for the typed overloads apply here too.
        /// </summary>
        Task<T> SearchListObjectForAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
                    [QixName("qPath")] string path,
                    [QixName("qMatch")] string match);

        /// <summary>
        /// Ends the search on the list object at path. This overload and its two async forms return
        /// nothing, so the caller gets no indication of whether a search was active.
        /// </summary>
        void AbortListObjectSearch(
            [QixName("qPath")] string path);

        /// <summary>
        /// Task form of AbortListObjectSearch. It takes only the path.
        /// </summary>
        Task AbortListObjectSearchAsync(
            [QixName("qPath")] string path);

        /// <summary>
        /// Handle-based form of AbortListObjectSearch. The handle comes before the path, as in the
        /// other handle overloads.
        /// </summary>
        Task AbortListObjectSearchAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path);

        /// <summary>
        /// Accepts the current search on path. toggleMode is required and softLock defaults to
        /// false, the same pattern as SelectListObjectValues. There is no raw-response overload for
        /// this call.
        /// </summary>
        void AcceptListObjectSearch(
            [QixName("qPath")] string path,
            [QixName("qToggleMode")] bool toggleMode,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Task form of AcceptListObjectSearch. Its arguments and defaults are the same as the
        /// synchronous form.
        /// </summary>
        Task AcceptListObjectSearchAsync(
            [QixName("qPath")] string path,
            [QixName("qToggleMode")] bool toggleMode,
            [QixName("qSoftLock")] bool softLock = false
            );

        /// <summary>
        /// Handle-based form of AcceptListObjectSearch. Its arguments and defaults are the same as
        /// the synchronous form.
        /// </summary>
        Task AcceptListObjectSearchAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qToggleMode")] bool toggleMode,
            [QixName("qSoftLock")] bool softLock = false
            );

        /// <summary>
        /// Expands an implicit tree structure for the first dimension onto the second.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="row">Row.</param>
        /// <param name="col">Col.</param>
        /// <param name="all">All.</param>
        void ExpandLeft(
            [QixName("qPath")] string path,
            [QixName("qRow")] int row,
            [QixName("qCol")] int col,
            [QixName("qAll")] bool all);

        /// <summary>
        /// Expands an implicit tree structure for the first dimension onto the second.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="row">Row.</param>
        /// <param name="col">Col.</param>
        /// <param name="all">All.</param>
        /// <returns>Task</returns>
        Task ExpandLeftAsync(
            [QixName("qPath")] string path,
            [QixName("qRow")] int row,
            [QixName("qCol")] int col,
            [QixName("qAll")] bool all);

        /// <summary>
        /// Expands an implicit tree structure for the first dimension onto the second.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="row">Row.</param>
        /// <param name="col">Col.</param>
        /// <param name="all">All.</param>
        /// <returns>Task</returns>
        Task ExpandLeftAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qRow")] int row,
            [QixName("qCol")] int col,
            [QixName("qAll")] bool all);

        /// <summary>
        /// Counterpart of ExpandLeft that works on the top axis. It takes the same four arguments
        /// under the same wire names: qPath, qRow, qCol and qAll.
        /// </summary>
        void ExpandTop(
            [QixName("qPath")] string path,
            [QixName("qRow")] int row,
            [QixName("qCol")] int col,
            [QixName("qAll")] bool all);

        /// <summary>
        /// Task form of ExpandTop.
        /// </summary>
        Task ExpandTopAsync(
            [QixName("qPath")] string path,
            [QixName("qRow")] int row,
            [QixName("qCol")] int col,
            [QixName("qAll")] bool all);

        /// <summary>
        /// Handle-based form of ExpandTop.
        /// </summary>
        Task ExpandTopAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qRow")] int row,
            [QixName("qCol")] int col,
            [QixName("qAll")] bool all);

        /// <summary>
        /// Reverse of ExpandLeft. It takes the same four arguments: path, row, col and all.
        /// </summary>
        void CollapseLeft(
            [QixName("qPath")] string path,
            [QixName("qRow")] int row,
            [QixName("qCol")] int col,
            [QixName("qAll")] bool all);

        /// <summary>
        /// Task form of CollapseLeft.
        /// </summary>
        Task CollapseLeftAsync(
            [QixName("qPath")] string path,
            [QixName("qRow")] int row,
            [QixName("qCol")] int col,
            [QixName("qAll")] bool all);

        /// <summary>
        /// Handle-based form of CollapseLeft.
        /// </summary>
        Task CollapseLeftAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qRow")] int row,
            [QixName("qCol")] int col,
            [QixName("qAll")] bool all);

        /// <summary>
        /// Reverse of ExpandTop. It takes the same four arguments: path, row, col and all.
        /// </summary>
        void CollapseTop(
            [QixName("qPath")] string path,
            [QixName("qRow")] int row,
            [QixName("qCol")] int col,
            [QixName("qAll")] bool all);

        /// <summary>
        /// Task form of CollapseTop.
        /// </summary>
        Task CollapseTopAsync(
            [QixName("qPath")] string path,
            [QixName("qRow")] int row,
            [QixName("qCol")] int col,
            [QixName("qAll")] bool all);

        /// <summary>
        /// Handle-based form of CollapseTop.
        /// </summary>
        Task CollapseTopAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qRow")] int row,
            [QixName("qCol")] int col,
            [QixName("qAll")] bool all);

        /// <summary>
        /// Takes a dimension number and a step count rather than a row and column, unlike the
        /// expand and collapse calls above. Both are required.
        /// </summary>
        void DrillUp(
            [QixName("qPath")] string path,
            [QixName("qDimNo")] int dimNo,
            [QixName("qNbrSteps")] int nbrSteps);

        /// <summary>
        /// Task form of DrillUp.
        /// </summary>
        Task DrillUpAsync(
            [QixName("qPath")] string path,
            [QixName("qDimNo")] int dimNo,
            [QixName("qNbrSteps")] int nbrSteps);

        /// <summary>
        /// Handle-based form of DrillUp.
        /// </summary>
        Task DrillUpAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qDimNo")] int dimNo,
            [QixName("qNbrSteps")] int nbrSteps);

        /// <summary>
        /// Locks a HyperCube or ListObject.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="colIndices">Col indices.</param>
        void Lock(
            [QixName("qPath")] string path,
            [QixName("qColIndices")] IEnumerable<int> colIndices = null);

        /// <summary>
        /// Locks a HyperCube or ListObject.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="colIndices">Col indices.</param>
        Task LockAsync(
            [QixName("qPath")] string path,
            [QixName("qColIndices")] IEnumerable<int> colIndices = null);

        /// <summary>
        /// Locks a HyperCube or ListObject.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="colIndices">Col indices.</param>
        Task LockAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qColIndices")] IEnumerable<int> colIndices = null);

        /// <summary>
        /// Counterpart of Lock. colIndices defaults to null, as in Lock, and is then sent under
        /// qColIndices with no value.
        /// </summary>
        void Unlock(
            [QixName("qPath")] string path,
            [QixName("qColIndices")] IEnumerable<int> colIndices = null);

        /// <summary>
        /// Task form of Unlock.
        /// </summary>
        Task UnlockAsync(
            [QixName("qPath")] string path,
            [QixName("qColIndices")] IEnumerable<int> colIndices = null);

        /// <summary>
        /// Handle-based form of Unlock.
        /// </summary>
        Task UnlockAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qColIndices")] IEnumerable<int> colIndices = null);

        /// <summary>
        /// Takes the same dimension number and step count as DrillUp, sent under the same wire
        /// names: qDimNo and qNbrSteps.
        /// </summary>
        void StepCycle(
            [QixName("qPath")] string path,
            [QixName("qDimNo")] int dimNo,
            [QixName("qNbrSteps")] int nbrSteps);

        /// <summary>
        /// Task form of StepCycle.
        /// </summary>
        Task StepCycleAsync(
            [QixName("qPath")] string path,
            [QixName("qDimNo")] int dimNo,
            [QixName("qNbrSteps")] int nbrSteps);

        /// <summary>
        /// Handle-based form of StepCycle.
        /// </summary>
        Task StepCycleAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qDimNo")] int dimNo,
            [QixName("qNbrSteps")] int nbrSteps);

        /// <summary>
        /// newIndex is passed alongside the dimension number. Both are plain ints and are not
        /// checked on this side of the call.
        /// </summary>
        void SetActiveField(
            [QixName("qPath")] string path,
            [QixName("qDimNo")] int dimNo,
            [QixName("qNewIndex")] int newIndex);

        /// <summary>
        /// Task form of SetActiveField.
        /// </summary>
        Task SetActiveFieldAsync(
            [QixName("qPath")] string path,
            [QixName("qDimNo")] int dimNo,
            [QixName("qNewIndex")] int newIndex);

        /// <summary>
        /// Handle-based form of SetActiveField.
        /// </summary>
        Task SetActiveFieldAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qDimNo")] int dimNo,
            [QixName("qNewIndex")] int newIndex);

        /// <summary>
        /// Selects values in one hypercube dimension, given by dimNo. Unlike the list object and
        /// cell selections, it has no softLock parameter.
        /// </summary>
        bool SelectHyperCubeValues(
            [QixName("qPath")] string path,
            [QixName("qDimNo")] int dimNo,
            [QixName("qValues")] IEnumerable<int> values,
            [QixName("qToggleMode")] bool toggleMode);

        /// <summary>
        /// Task form of SelectHyperCubeValues.
        /// </summary>
        Task<bool> SelectHyperCubeValuesAsync(
            [QixName("qPath")] string path,
            [QixName("qDimNo")] int dimNo,
            [QixName("qValues")] IEnumerable<int> values,
            [QixName("qToggleMode")] bool toggleMode);

        /// <summary>
        /// Handle-based form of SelectHyperCubeValues.
        /// </summary>
        Task<bool> SelectHyperCubeValuesAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qDimNo")] int dimNo,
            [QixName("qValues")] IEnumerable<int> values,
            [QixName("qToggleMode")] bool toggleMode);

        /// <summary>
        /// Raw-response form of SelectHyperCubeValues. onResult receives the reply before any
        /// conversion to bool.
        /// </summary>
        Task<T> SelectHyperCubeValuesAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
                 [QixName("qPath")] string path,
                 [QixName("qDimNo")] int dimNo,
            [QixName("qValues")] IEnumerable<int> values,
            [QixName("qToggleMode")] bool toggleMode);

        /// <summary>
        /// Applies selections for the given rows and columns, defined
        /// by their indices.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="rowIndices">Row indices.</param>
        /// <param name="colIndices">Col indices.</param>
        /// <param name="softLock">
        /// Defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <param name="deselectOnlyOneSelected">
        /// True if only one selected or unselected item should be deselected.
        /// </param>
        /// <returns>True if successful (no AccessDeniedException).</returns>
        bool SelectHyperCubeCells(
                 [QixName("qPath")] string path,
                 [QixName("qRowIndices")] IEnumerable<int> rowIndices,
                 [QixName("qColIndices")] IEnumerable<int> colIndices,
                 [QixName("qSoftLock")] bool softLock = false,
                 [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Applies selections for the given rows and columns, defined
        /// by their indices.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="rowIndices">Row indices.</param>
        /// <param name="colIndices">Col indices.</param>
        /// <param name="softLock">
        /// Defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <param name="deselectOnlyOneSelected">
        /// True if only one selected or unselected item should be deselected.
        /// </param>
        /// <returns>True if successful (no AccessDeniedException).</returns>
        Task<bool> SelectHyperCubeCellsAsync(
                 [QixName("qPath")] string path,
                 [QixName("qRowIndices")] IEnumerable<int> rowIndices,
                 [QixName("qColIndices")] IEnumerable<int> colIndices,
                 [QixName("qSoftLock")] bool softLock = false,
                 [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Applies selections for the given rows and columns, defined
        /// by their indices.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="rowIndices">Row indices.</param>
        /// <param name="colIndices">Col indices.</param>
        /// <param name="softLock">
        /// Defaults to <c>false</c>. Used in
        /// cases where we have done changes to non-committed selections, for example, in other listbox
        /// objects, and trying to do something that has side-effects that are impossible
        /// to do in a soft lock state.
        /// </param>
        /// <param name="deselectOnlyOneSelected">
        /// True if only one selected or unselected item should be deselected.
        /// </param>
        /// <returns>True if successful (no AccessDeniedException).</returns>
        Task<bool> SelectHyperCubeCellsAsync(AsyncHandle asyncHandle,
                 [QixName("qPath")] string path,
                 [QixName("qRowIndices")] IEnumerable<int> rowIndices,
                 [QixName("qColIndices")] IEnumerable<int> colIndices,
                 [QixName("qSoftLock")] bool softLock = false,
                 [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Raw-response form of the cell selection. softLock and deselectOnlyOneSelected both
        /// default to false, as in the typed overloads.
        /// </summary>
        Task<T> SelectHyperCubeCellsAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
                 [QixName("qPath")] string path,
                 [QixName("qRowIndices")] IEnumerable<int> rowIndices,
                 [QixName("qColIndices")] IEnumerable<int> colIndices,
                 [QixName("qSoftLock")] bool softLock = false,
                 [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Pivot counterpart of SelectHyperCubeCells. Cells are passed as NxSelectionCell entries
        /// instead of separate row and column index lists. The two trailing flags have the same
        /// defaults as in SelectHyperCubeCells.
        /// </summary>
        bool SelectPivotCells(
                 [QixName("qPath")] string path,
                 [QixName("qSelections")] IEnumerable<NxSelectionCell> selections,
                 [QixName("qSoftLock")] bool softLock = false,
                 [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Task form of SelectPivotCells.
        /// </summary>
        Task<bool> SelectPivotCellsAsync(
                 [QixName("qPath")] string path,
                 [QixName("qSelections")] IEnumerable<NxSelectionCell> selections,
                 [QixName("qSoftLock")] bool softLock = false,
                 [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Handle-based form of SelectPivotCells.
        /// </summary>
        Task<bool> SelectPivotCellsAsync(AsyncHandle asyncHandle,
                 [QixName("qPath")] string path,
                 [QixName("qSelections")] IEnumerable<NxSelectionCell> selections,
                 [QixName("qSoftLock")] bool softLock = false,
                 [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Raw-response form of SelectPivotCells.
        /// </summary>
        Task<T> SelectPivotCellsAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
                 [QixName("qPath")] string path,
                 [QixName("qSelections")] IEnumerable<NxSelectionCell> selections,
                 [QixName("qSoftLock")] bool softLock = false,
                 [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// columnsToSelect may be left null. orMode and deselectOnlyOneSelected default to false.
        /// This call has no softLock flag.
        /// </summary>
        bool RangeSelectHyperCubeValues(
            [QixName("qPath")] string path,
            [QixName("qRanges")] IEnumerable<NxRangeSelectInfo> ranges,
            [QixName("qColumnsToSelect")] IEnumerable<int> columnsToSelect = null,
            [QixName("qOrMode")] bool orMode = false,
            [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Task form of RangeSelectHyperCubeValues.
        /// </summary>
        Task<bool> RangeSelectHyperCubeValuesAsync(
            [QixName("qPath")] string path,
            [QixName("qRanges")] IEnumerable<NxRangeSelectInfo> ranges,
            [QixName("qColumnsToSelect")] IEnumerable<int> columnsToSelect = null,
            [QixName("qOrMode")] bool orMode = false,
            [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Handle-based form of RangeSelectHyperCubeValues.
        /// </summary>
        Task<bool> RangeSelectHyperCubeValuesAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qRanges")] IEnumerable<NxRangeSelectInfo> ranges,
            [QixName("qColumnsToSelect")] IEnumerable<int> columnsToSelect = null,
            [QixName("qOrMode")] bool orMode = false,
            [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Raw-response form of RangeSelectHyperCubeValues.
        /// </summary>
        Task<T> RangeSelectHyperCubeValuesAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
            [QixName("qPath")] string path,
            [QixName("qRanges")] IEnumerable<NxRangeSelectInfo> ranges,
            [QixName("qColumnsToSelect")] IEnumerable<int> columnsToSelect = null,
            [QixName("qOrMode")] bool orMode = false,
            [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Takes NxMultiRangeSelectInfo entries and, unlike RangeSelectHyperCubeValues, has no
        /// columnsToSelect parameter.
        /// </summary>
        bool MultiRangeSelectHyperCubeValues(
                 [QixName("qPath")] string path,
                 [QixName("qRanges")] IEnumerable<NxMultiRangeSelectInfo> ranges,
                 [QixName("qOrMode")] bool orMode = false,
                 [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Task form of MultiRangeSelectHyperCubeValues.
        /// </summary>
        Task<bool> MultiRangeSelectHyperCubeValuesAsync(
                 [QixName("qPath")] string path,
                 [QixName("qRanges")] IEnumerable<NxMultiRangeSelectInfo> ranges,
                 [QixName("qOrMode")] bool orMode = false,
                 [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Handle-based form of MultiRangeSelectHyperCubeValues.
        /// </summary>
        Task<bool> MultiRangeSelectHyperCubeValuesAsync(AsyncHandle asyncHandle,
                 [QixName("qPath")] string path,
                 [QixName("qRanges")] IEnumerable<NxMultiRangeSelectInfo> ranges,
                 [QixName("qOrMode")] bool orMode = false,
                 [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Raw-response form of MultiRangeSelectHyperCubeValues.
        /// </summary>
        Task<T> MultiRangeSelectHyperCubeValuesAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
                 [QixName("qPath")] string path,
                 [QixName("qRanges")] IEnumerable<NxMultiRangeSelectInfo> ranges,
                 [QixName("qOrMode")] bool orMode = false,
                 [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Tree-data counterpart of MultiRangeSelectHyperCubeValues. It takes
        /// NxTreeMultiRangeSelectInfo entries, and its flags have the same defaults.
        /// </summary>
        bool MultiRangeSelectTreeDataValues(
                 [QixName("qPath")] string path,
                 [QixName("qRanges")] IEnumerable<NxTreeMultiRangeSelectInfo> ranges,
                 [QixName("qOrMode")] bool orMode = false,
                 [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Task form of MultiRangeSelectTreeDataValues.
        /// </summary>
        Task<bool> MultiRangeSelectTreeDataValuesAsync(
                 [QixName("qPath")] string path,
                 [QixName("qRanges")] IEnumerable<NxTreeMultiRangeSelectInfo> ranges,
                 [QixName("qOrMode")] bool orMode = false,
                 [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Handle-based form of MultiRangeSelectTreeDataValues.
        /// </summary>
        Task<bool> MultiRangeSelectTreeDataValuesAsync(AsyncHandle asyncHandle,
                 [QixName("qPath")] string path,
                 [QixName("qRanges")] IEnumerable<NxTreeMultiRangeSelectInfo> ranges,
                 [QixName("qOrMode")] bool orMode = false,
                 [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Raw-response form of MultiRangeSelectTreeDataValues.
        /// </summary>
        Task<T> MultiRangeSelectTreeDataValuesAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
                 [QixName("qPath")] string path,
                 [QixName("qRanges")] IEnumerable<NxTreeMultiRangeSelectInfo> ranges,
                 [QixName("qOrMode")] bool orMode = false,
                 [QixName("qDeselectOnlyOneSelected")] bool deselectOnlyOneSelected = false);

        /// <summary>
        /// Hypercube counterpart of SelectListObjectContinuousRange. It takes
        /// NxContinuousRangeSelectInfo rather than Range, and softLock defaults to false.
        /// </summary>
        bool SelectHyperCubeContinuousRange(
            [QixName("qPath")] string path,
            [QixName("qRanges")] IEnumerable<NxContinuousRangeSelectInfo> ranges,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Task form of SelectHyperCubeContinuousRange.
        /// </summary>
        Task<bool> SelectHyperCubeContinuousRangeAsync(
            [QixName("qPath")] string path,
            [QixName("qRanges")] IEnumerable<NxContinuousRangeSelectInfo> ranges,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Handle-based form of SelectHyperCubeContinuousRange.
        /// </summary>
        Task<bool> SelectHyperCubeContinuousRangeAsync(AsyncHandle asyncHandle,
            [QixName("qPath")] string path,
            [QixName("qRanges")] IEnumerable<NxContinuousRangeSelectInfo> ranges,
            [QixName("qSoftLock")] bool softLock = false);

        /// <summary>
        /// Raw-response form of SelectHyperCubeContinuousRange.
        /// </summary>
        Task<T> SelectHyperCubeContinuousRangeAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
            [QixName("qPath")] string path,
            [QixName("qRanges")] IEnumerable<NxContinuousRangeSelectInfo> ranges,
            [QixName("qSoftLock")] bool softLock = false);

        #endregion Selections

        #region Child handling ****************************************
        /// <summary>
        /// Looks up a child by id. The typed overloads return the base GenericObject, so a caller
        /// needing a derived type should use the generic overload with onResult.
        /// </summary>
        GenericObject GetChild(
            [QixName("qId")] string id);

        /// <summary>
        /// Task form of GetChild.
        /// </summary>
        Task<GenericObject> GetChildAsync(
            [QixName("qId")] string id);

        /// <summary>
        /// Handle-based form of GetChild.
        /// </summary>
        Task<GenericObject> GetChildAsync(AsyncHandle asyncHandle,
            [QixName("qId")] string id);

        /// <summary>
        /// Raw-response form of GetChild. onResult decides what type the child is built as.
        /// </summary>
        Task<T> GetChildAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
            [QixName("qId")] string id);
        #endregion

        #region Tree navigation ***************************************
        /// <summary>
        /// Takes no arguments. The typed forms return the base GenericObject.
        /// </summary>
        GenericObject GetParent();
        /// <summary>
        /// Task form of GetParent.
        /// </summary>
        Task<GenericObject> GetParentAsync();
        /// <summary>
        /// Handle-based form of GetParent.
        /// </summary>
        Task<GenericObject> GetParentAsync(AsyncHandle asyncHandle);
        /// <summary>
        /// Raw-response form of GetParent.
        /// </summary>
        Task<T> GetParentAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult);
        /// <summary>
        /// Returns NxInfo entries for the children rather than child objects.
        /// </summary>
        IEnumerable<NxInfo> GetChildInfos();
        /// <summary>
        /// Task form of GetChildInfos.
        /// </summary>
        Task<IEnumerable<NxInfo>> GetChildInfosAsync();
        /// <summary>
        /// Handle-based form of GetChildInfos.
        /// </summary>
        Task<IEnumerable<NxInfo>> GetChildInfosAsync(AsyncHandle asyncHandle);
        /// <summary>
        /// Raw-response form of GetChildInfos.
        /// </summary>
        Task<T> GetChildInfosAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult);
        #endregion

        #region Misc *****************************************************************
        /// <summary>
        /// Destroys a specific child of type <see cref="Engine.GenericObject"/>
        /// </summary>
        /// <param name="id">The id of the child to destroy.</param>
        /// <param name="propForThis"> Property set for the destroyed object.</param>
        /// <returns>True if destroyed.</returns>
        bool DestroyChild(
            [QixName("qId")] string id,
            [QixName("qPropForThis")] GenericObjectProperties propForThis = null);

        /// <summary>
        /// Destroys a specific child of type <see cref="Engine.GenericObject"/>
        /// </summary>
        /// <param name="id">The id of the child to destroy.</param>
        /// <param name="propForThis">Property set for the destroyed object.</param>
        /// <returns>True if destroyed.</returns>
        Task<bool> DestroyChildAsync(
                 [QixName("qId")] string id,
                 [QixName("qPropForThis")] GenericObjectProperties propForThis = null);

        /// <summary>
        /// Destroys a specific child of type <see cref="Engine.GenericObject"/>
        /// </summary>
        /// <param name="id">The id of the child to destroy.</param>
        /// <param name="propForThis">Property set for the destroyed object.</param>
        /// <returns>True if destroyed.</returns>
        Task<bool> DestroyChildAsync(AsyncHandle asyncHandle,
                 [QixName("qId")] string id,
                 [QixName("qPropForThis")] GenericObjectProperties propForThis = null);
        /// <summary>
        /// Raw-response form of DestroyChild. propForThis defaults to null, as in the typed
        /// overloads.
        /// </summary>
        Task<T> DestroyChildAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult,
                 [QixName("qId")] string id,
                 [QixName("qPropForThis")] GenericObjectProperties propForThis = null);

        /// <summary>
        /// Destroys all generic object children.
        /// </summary>
        /// <param name="propForThis">Property set for the destroyed object.</param>
        void DestroyAllChildren([QixName("qPropForThis")] GenericObjectProperties propForThis = null);

        /// <summary>
        /// Destroys all generic object children.
        /// </summary>
        /// <param name="propForThis">Property set for the destroyed object.</param>
        Task DestroyAllChildrenAsync([QixName("qPropForThis")] GenericObjectProperties propForThis = null);

        /// <summary>
        /// Destroys all generic object children.
        /// </summary>
        /// <param name="propForThis">Property set for the destroyed object.</param>
        Task DestroyAllChildrenAsync(AsyncHandle asyncHandle, [QixName("qPropForThis")] GenericObjectProperties propForThis = null);

        /// <summary>
        /// Takes the child ids in the order wanted. It returns nothing, so the caller gets no check
        /// on whether the ids match the existing children.
        /// </summary>
        void SetChildArrayOrder(
            [QixName("qIds")] IEnumerable<String> ids);

        /// <summary>
        /// Task form of SetChildArrayOrder.
        /// </summary>
        Task SetChildArrayOrderAsync(
            [QixName("qIds")] IEnumerable<String> ids);

        /// <summary>
        /// Handle-based form of SetChildArrayOrder.
        /// </summary>
        Task SetChildArrayOrderAsync(AsyncHandle asyncHandle,
            [QixName("qIds")] IEnumerable<String> ids);

        /// <summary>
        /// Takes no arguments and returns NxLinkedObjectInfo entries.
        /// </summary>
        IEnumerable<NxLinkedObjectInfo> GetLinkedObjects();
        /// <summary>
        /// Task form of GetLinkedObjects.
        /// </summary>
        Task<IEnumerable<NxLinkedObjectInfo>> GetLinkedObjectsAsync();
        /// <summary>
        /// Handle-based form of GetLinkedObjects.
        /// </summary>
        Task<IEnumerable<NxLinkedObjectInfo>> GetLinkedObjectsAsync(AsyncHandle asyncHandle);
        /// <summary>
        /// Raw-response form of GetLinkedObjects.
        /// </summary>
        Task<T> GetLinkedObjectsAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult);

        /// <summary>
        /// The source is named by id only, under qFromId.
        /// </summary>
        void CopyFrom(
            [QixName("qFromId")] string fromId);

        /// <summary>
        /// Task form of CopyFrom.
        /// </summary>
        Task CopyFromAsync(
            [QixName("qFromId")] string fromId);

        /// <summary>
        /// Handle-based form of CopyFrom.
        /// </summary>
        Task CopyFromAsync(AsyncHandle asyncHandle,
            [QixName("qFromId")] string fromId);

        /// <summary>
        /// Takes the definition paths to open for selection. It is meant to be paired with
        /// EndSelections, which takes no path.
        /// </summary>
        void BeginSelections(
            [QixName("qPaths")] IEnumerable<String> paths);

        /// <summary>
        /// Task form of BeginSelections.
        /// </summary>
        Task BeginSelectionsAsync(
            [QixName("qPaths")] IEnumerable<String> paths);

        /// <summary>
        /// Handle-based form of BeginSelections.
        /// </summary>
        Task BeginSelectionsAsync(AsyncHandle asyncHandle,
            [QixName("qPaths")] IEnumerable<String> paths);

        /// <summary>
        /// accept is required and has no default, so every caller must choose whether to keep or
        /// drop the selections made since BeginSelections.
        /// </summary>
        void EndSelections(
            [QixName("qAccept")] bool accept);

        /// <summary>
        /// Task form of EndSelections.
        /// </summary>
        Task EndSelectionsAsync(
            [QixName("qAccept")] bool accept);

        /// <summary>
        /// Handle-based form of EndSelections.
        /// </summary>
        Task EndSelectionsAsync(AsyncHandle asyncHandle,
            [QixName("qAccept")] bool accept);

        /// <summary>
        /// Takes no arguments and returns nothing. It has a Task form and a handle form.
        /// </summary>
        void ResetMadeSelections();
        Task ResetMadeSelectionsAsync();
        Task ResetMadeSelectionsAsync(AsyncHandle asyncHandle);
        /// <summary>
        /// The snapshot is named by id only. This call has no return value.
        /// </summary>
        void EmbedSnapshotObject([QixName("qId")] string id);
        Task EmbedSnapshotObjectAsync([QixName("qId")] string id);
        Task EmbedSnapshotObjectAsync(AsyncHandle asyncHandle, [QixName("qId")] string id);
        /// <summary>
        /// Returns a GenericBookmark rather than a GenericObject.
        /// </summary>
        GenericBookmark GetSnapshotObject();
        Task<GenericBookmark> GetSnapshotObjectAsync();
        Task<GenericBookmark> GetSnapshotObjectAsync(AsyncHandle asyncHandle);
        Task<T> GetSnapshotObjectAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult);
        /// <summary>
        /// Publish, UnPublish, Approve and UnApprove each take no arguments and return nothing,
        /// with Task and handle forms.
        /// </summary>
        void Publish();
        Task PublishAsync();
        Task PublishAsync(AsyncHandle asyncHandle);
        void UnPublish();
        Task UnPublishAsync();
        Task UnPublishAsync(AsyncHandle asyncHandle);
        void Approve();
        Task ApproveAsync();
        Task ApproveAsync(AsyncHandle asyncHandle);
        void UnApprove();
        Task UnApproveAsync();
        Task UnApproveAsync(AsyncHandle asyncHandle);
        /// <summary>
        /// Returns a string, presumably an id, under wire names qPath, qGroupDef and
        /// qTargetGroupId. targetGroupId defaults to null.
        /// </summary>
        string CreateGroup([QixName("qPath")] string path,
                            [QixName("qGroupDef")] NxGroupDef groupDef,
                            [QixName("qTargetGroupId")] string targetGroupId = null);
        /// <summary>
        /// Task form of CreateGroup.
        /// </summary>
        Task<string> CreateGroupAsync([QixName("qPath")] string path,
                            [QixName("qGroupDef")] NxGroupDef groupDef,
                            [QixName("qTargetGroupId")] string targetGroupId = null);
        /// <summary>
        /// Handle-based form of CreateGroup.
        /// </summary>
        Task<string> CreateGroupAsync(AsyncHandle asyncHandle, [QixName("qPath")] string path,
                            [QixName("qGroupDef")] NxGroupDef groupDef,
                            [QixName("qTargetGroupId")] string targetGroupId = null);
        /// <summary>
        /// Raw-response form of CreateGroup.
        /// </summary>
        Task<T> CreateGroupAsync<T>(AsyncHandle asyncHandle, Func<Communication.IO.Response, T> onResult, [QixName("qPath")] string path,
                            [QixName("qGroupDef")] NxGroupDef groupDef,
                            [QixName("qTargetGroupId")] string targetGroupId = null);
        /// <summary>
        /// members are NxGroupObjectId entries. targetGroupId and posId both default to null.
        /// </summary>
        void AddGroupMembers([QixName("qPath")] string path,
                            [QixName("qMembers")] IEnumerable<NxGroupObjectId> members,
                            [QixName("qTargetGroupId")] string targetGroupId = null,
                            [QixName("qPosId")] string posId = null);
        /// <summary>
        /// Task form of AddGroupMembers.
        /// </summary>
        Task AddGroupMembersAsync([QixName("qPath")] string path,
                            [QixName("qMembers")] IEnumerable<NxGroupObjectId> members,
                            [QixName("qTargetGroupId")] string targetGroupId = null,
                            [QixName("qPosId")] string posId = null);
        /// <summary>
        /// Handle-based form of AddGroupMembers.
        /// </summary>
        Task AddGroupMembersAsync(AsyncHandle asyncHandle, [QixName("qPath")] string path,
                            [QixName("qMembers")] IEnumerable<NxGroupObjectId> members,
                            [QixName("qTargetGroupId")] string targetGroupId = null,
                            [QixName("qPosId")] string posId = null);
        /// <summary>
        /// Unlike AddGroupMembers, members here are plain strings, and there is no posId parameter.
        /// </summary>
        void RemoveGroupMembers([QixName("qPath")] string path,
                            [QixName("qMembers")] IEnumerable<string> members,
                            [QixName("qTargetGroupId")] string targetGroupId = null);
        /// <summary>
        /// Task form of RemoveGroupMembers.
        /// </summary>
        Task RemoveGroupMembersAsync([QixName("qPath")] string path,
                            [QixName("qMembers")] IEnumerable<string> members,
                            [QixName("qTargetGroupId")] string targetGroupId = null);
        /// <summary>
        /// Handle-based form of RemoveGroupMembers.
        /// </summary>
        Task RemoveGroupMembersAsync(AsyncHandle asyncHandle, [QixName("qPath")] string path,
                            [QixName("qMembers")] IEnumerable<string> members,
                            [QixName("qTargetGroupId")] string targetGroupId = null);
        /// <summary>
        /// groupId is required here, whereas the other group calls take an optional targetGroupId.
        /// </summary>
        void RemoveGroup([QixName("qPath")] string path,
                            [QixName("qGroupId")] string groupId);
        /// <summary>
        /// Task form of RemoveGroup.
        /// </summary>
        Task RemoveGroupAsync([QixName("qPath")] string path,
                            [QixName("qGroupId")] string groupId);
        /// <summary>
        /// Handle-based form of RemoveGroup.
        /// </summary>
        Task RemoveGroupAsync(AsyncHandle asyncHandle, [QixName("qPath")] string path,
                            [QixName("qGroupId")] string groupId);
        /// <summary>
        /// newLabel is required. targetGroupId defaults to null.
        /// </summary>
        void SetGroupLabel([QixName("qPath")] string path,
                            [QixName("qNewLabel")] string newLabel,
                            [QixName("qTargetGroupId")] string targetGroupId = null);
        /// <summary>
        /// Task form of SetGroupLabel.
        /// </summary>
        Task SetGroupLabelAsync([QixName("qPath")] string path,
                            [QixName("qNewLabel")] string newLabel,
                            [QixName("qTargetGroupId")] string targetGroupId = null);
        /// <summary>
        /// Handle-based form of SetGroupLabel.
        /// </summary>
        Task SetGroupLabelAsync(AsyncHandle asyncHandle, [QixName("qPath")] string path,
                            [QixName("qNewLabel")] string newLabel,
                            [QixName("qTargetGroupId")] string targetGroupId = null);

        #endregion

        #region Properties ***********************************************************
        /// <summary>
        /// The properties of the generic object.
        /// </summary>
        GenericObjectProperties Properties { get; set; }

        /// <summary>
        /// The layout of the generic object.
        /// </summary>
        GenericObjectLayout Layout { get; }
        #endregion
    }
}
