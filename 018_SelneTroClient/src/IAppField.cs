using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelneTro.Client
{
    using Garvovex.Engine;

    /// <summary>
    /// Reads one app field's values, grouped by selection state. Each state has a paged call, an
    /// async paged call, a size call and an async size call, and the four forms of a state are
    /// meant to describe the same set of values.
    /// </summary>
    public interface IAppField : IGenericObject
    {
        /// <summary>
        /// Reads every value, fetching pageSize rows per request. pageSize needs to be positive,
        /// since the default of 20 only sets how many rows each round trip carries.
        /// </summary>
        IEnumerable<NxCell> GetAllFieldValues(int pageSize = 20);

        /// <summary>
        /// Gets all the values of a dimension
        /// </summary>
        /// <param name="state">The state</param>
        /// <returns>
        /// The collection of field values
        /// </returns>
        IEnumerable<NxCell> GetAllFieldValues(StateEnumType state, int pageSize = 20);

        #region Get paging data

        /// <summary>
        /// Gets the locked.
        /// </summary>
        /// <param name="pages">The pages to request from the server (partial or empty goes towards the set maximum)</param>
        /// <returns>The collection of locked data</returns>
        IEnumerable<NxDataPage> GetLocked(IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets the selected.
        /// </summary>
        /// <param name="pages">The pages to request from the server (partial or empty goes towards the set maximum)</param>
        /// <returns>The collection of selected data</returns>
        IEnumerable<NxDataPage> GetSelected(IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets the optional.
        /// </summary>
        /// <param name="pages">The pages to request from the server (partial or empty goes towards the set maximum)</param>
        /// <returns>The collection of optional data</returns>
        IEnumerable<NxDataPage> GetOptional(IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets the deselected.
        /// </summary>
        /// <param name="pages">The pages to request from the server (partial or empty goes towards the set maximum)</param>
        /// <returns>The collection of deselected data</returns>
        IEnumerable<NxDataPage> GetDeselected(IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets the alternative.
        /// </summary>
        /// <param name="pages">The pages to request from the server (partial or empty goes towards the set maximum)</param>
        /// <returns>The collection of alternative data</returns>
        IEnumerable<NxDataPage> GetAlternative(IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets the excluded.
        /// </summary>
        /// <param name="pages">The pages to request from the server (partial or empty goes towards the set maximum)</param>
        /// <returns>The collection of excluded data</returns>
        IEnumerable<NxDataPage> GetExcluded(IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets the excluded selected.
        /// </summary>
        /// <param name="pages">The pages to request from the server (partial or empty goes towards the set maximum)</param>
        /// <returns>The collection of excluded selected data</returns>
        IEnumerable<NxDataPage> GetExcludedSelected(IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets the excluded locked.
        /// </summary>
        /// <param name="pages">The pages to request from the server (partial or empty goes towards the set maximum)</param>
        /// <returns>The collection of excluded locked data</returns>
        IEnumerable<NxDataPage> GetExcludedLocked(IEnumerable<NxPage> pages);
        
        /// <summary>
        /// Gets the locked.
        /// </summary>
        /// <param name="pages">The pages to request from the server (partial or empty goes towards the set maximum)</param>
        /// <returns>The collection of locked data</returns>
        Task<IEnumerable<NxDataPage>> GetLockedAsync(IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets the selected.
        /// </summary>
        /// <param name="pages">The pages to request from the server (partial or empty goes towards the set maximum)</param>
        /// <returns>The collection of selected data</returns>
        Task<IEnumerable<NxDataPage>> GetSelectedAsync(IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets the optional.
        /// </summary>
        /// <param name="pages">The pages to request from the server (partial or empty goes towards the set maximum)</param>
        /// <returns>The collection of optional data</returns>
        Task<IEnumerable<NxDataPage>> GetOptionalAsync(IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets the deselected.
        /// </summary>
        /// <param name="pages">The pages to request from the server (partial or empty goes towards the set maximum)</param>
        /// <returns>The collection of deselected data</returns>
        Task<IEnumerable<NxDataPage>> GetDeselectedAsync(IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets the alternative.
        /// </summary>
        /// <param name="pages">The pages to request from the server (partial or empty goes towards the set maximum)</param>
        /// <returns>The collection of alternative data</returns>
        Task<IEnumerable<NxDataPage>> GetAlternativeAsync(IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets the excluded.
        /// </summary>
        /// <param name="pages">The pages to request from the server (partial or empty goes towards the set maximum)</param>
        /// <returns>The collection of excluded data</returns>
        Task<IEnumerable<NxDataPage>> GetExcludedAsync(IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets the excluded selected.
        /// </summary>
        /// <param name="pages">The pages to request from the server (partial or empty goes towards the set maximum)</param>
        /// <returns>The collection of excluded selected data</returns>
        Task<IEnumerable<NxDataPage>> GetExcludedSelectedAsync(IEnumerable<NxPage> pages);

        /// <summary>
        /// Gets the excluded locked.
        /// </summary>
        /// <param name="pages">The pages to request from the server (partial or empty goes towards the set maximum)</param>
        /// <returns>The collection of excluded locked data</returns>
        Task<IEnumerable<NxDataPage>> GetExcludedLockedAsync(IEnumerable<NxPage> pages);

        #endregion

        #region Data size

        /// <summary>
        /// Gets the locked size.
        /// </summary>
        /// <returns>Size add</returns>
        ISize GetLockedSize();

        /// <summary>
        /// Gets the selected size.
        /// </summary>
        /// <returns>Size add</returns>
        ISize GetSelectedSize();

        /// <summary>
        /// Gets the optional size.
        /// </summary>
        /// <returns>Size add</returns>
        ISize GetOptionalSize();

        /// <summary>
        /// Gets the deselected size.
        /// </summary>
        /// <returns>Size add</returns>
        ISize GetDeselectedSize();

        /// <summary>
        /// Gets the alternative size.
        /// </summary>
        /// <returns>Size add</returns>
        ISize GetAlternativeSize();

        /// <summary>
        ///  Gets the excluded size.
        /// </summary>
        /// <returns>Size add</returns>
        ISize GetExcludedSize();

        /// <summary>
        /// Gets the excluded selected size.
        /// </summary>
        /// <returns>Size add</returns>
        ISize GetExcludedSelectedSize();

        /// <summary>
        /// Gets the excluded locked size.
        /// </summary>
        /// <returns>Size add</returns>
        ISize GetExcludedLockedSize();

        /// <summary>
        /// Gets the locked size.
        /// </summary>
        /// <returns>Size add</returns>
        Task<ISize> GetLockedSizeAsync();

        /// <summary>
        /// Gets the selected size.
        /// </summary>
        /// <returns>Size add</returns>
        Task<ISize> GetSelectedSizeAsync();

        /// <summary>
        /// Gets the optional size.
        /// </summary>
        /// <returns>Size add</returns>
        Task<ISize> GetOptionalSizeAsync();

        /// <summary>
        /// Gets the deselected size.
        /// </summary>
        /// <returns>Size add</returns>
        Task<ISize> GetDeselectedSizeAsync();

        /// <summary>
        /// Gets the alternative size.
        /// </summary>
        /// <returns>Size add</returns>
        Task<ISize> GetAlternativeSizeAsync();

        /// <summary>
        ///  Gets the excluded size.
        /// </summary>
        /// <returns>Size add</returns>
        Task<ISize> GetExcludedSizeAsync();

        /// <summary>
        /// Gets the excluded selected size.
        /// </summary>
        /// <returns>Size add</returns>
        Task<ISize> GetExcludedSelectedSizeAsync();

        /// <summary>
        /// Gets the excluded locked size.
        /// </summary>
        /// <returns>Size add</returns>
        Task<ISize> GetExcludedLockedSizeAsync();
        #endregion

        /// <summary>
        /// Cardinal, Tags, DimensionInfo and Name describe the field itself, not any selection
        /// state.
        /// </summary>
        int Cardinal { get; }
        IEnumerable<string> Tags { get; }
        NxDimensionInfo DimensionInfo { get; }
        string Name { get; }

        /// <summary>
        /// Async counterpart of Properties, which returns the same AppFieldProperties without
        /// blocking.
        /// </summary>
        Task<AppFieldProperties> GetPropertiesAsync();

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <value>The properties.</value>
        new AppFieldProperties Properties { get; set; }

        /// <summary>
        /// ListObjectPager is the pager behind the paged state reads. The value and count methods
        /// above are meant to agree with the data it pages over.
        /// </summary>
        ListObjectPager ListObjectPager { get; }
        /// <summary>
        /// Async counterpart of Layout. Layout reflects the current selection state, so a value
        /// read earlier can be out of date once selections change.
        /// </summary>
        Task<AppFieldLayout> GetLayoutAsync();
        AppFieldLayout Layout { get; }

    }
}
