namespace SelneTro.Logging
{
    /// <summary>
    /// Interface that is used to store data that are persists over all logger. Read more at <see cref="IGlobalContext"/> , <see cref="IThreadContext"/> and <see cref="ILogicalThreadContext"/>
    /// </summary>
    public interface IProperties
    {
        /// <summary>
        /// Gets or sets the <see cref="object"/> with the specified key.
        /// </summary>
        object this[string key] { get; set; }
        /// <summary>
        /// Clears all properties.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Clears all the contextual properties for this context.
        /// </para>
        /// </remarks>
        void Clear();

        /// <summary>
        /// Removes the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        void Remove(string key);
    }
}
