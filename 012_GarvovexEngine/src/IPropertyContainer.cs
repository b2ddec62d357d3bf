using System.Threading.Tasks;
using Garvovex.Engine.Communication.IO;

namespace Garvovex.Engine
{
    /// <summary>
    /// TR:
    /// Interface for classes containing properties and layout.
    /// </summary>
    public interface IPropertyContainer : IQixClassBase
    {
        /// <summary>
        /// TR:
        /// An Object Hypercube.
        /// </summary>
        AbstractStructure Properties { get; set; }

        /// <summary>
        /// TR:
        /// Gets the properties for the container.
        /// </summary>
        /// <returns>The properties</returns>
        AbstractStructure GetProperties();

        /// <summary>
        /// TR:
        /// Gets the properties for the container, asynchronously.
        /// </summary>
        Task<AbstractStructure> GetPropertiesAsync();

        /// <summary>
        /// TR:
        /// Gets the properties for the container, asynchronously.
        /// </summary>
        Task<AbstractStructure> GetPropertiesAsync(AsyncHandle asyncHandle);

        /// <summary>
        /// TR:
        /// Gets properties for the container, asynchronously.
        /// </summary>
        /// <typeparam name="T">The type of properties</typeparam>
        /// <param name="asyncHandle">Handle to cancel will be filled in</param>
        /// <param name="onResult">Will be called when the result arrives</param>
        Task<T> GetPropertiesAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult) where T : AbstractStructure, new();

        /// <summary>
        /// TR:
        /// Gets the Layout for the container
        /// </summary>
        AbstractStructure GetLayout();

        /// <summary>
        /// TR:
        /// Gets the Layout for the container, asynchronously.
        /// </summary>
        Task<AbstractStructure> GetLayoutAsync();

        /// <summary>
        /// TR:
        /// Gets the Layout for the container, asynchronously.
        /// </summary>
        Task<AbstractStructure> GetLayoutAsync(AsyncHandle asyncHandle);

        /// <summary>
        /// TR:
        /// Gets the Layout for the container, asynchronously.
        /// </summary>
        Task<T> GetLayoutAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult) where T : AbstractStructure, new();

        /// <summary>
        /// TR:
        /// Gets an object que, that can be used in a using-statement to make sure that recalculation (layout) and result propagation
        /// not is done until the using-statement where layouts is used. 
        /// </summary>
        System.IDisposable SuspendedLayout { get; }

        /// <summary>
        /// TR:
        /// Call this to stop layouts being fetch from engine.
        /// DEPREACTED
        /// </summary>
        void SuspendLayout();

        /// <summary>
        /// TR:
        /// Call to resume layout fetching, changed to on demand by default.
        /// DEPRECATED
        /// </summary>
        void ResumeLayout();
    }
}
