using System;
using System.Diagnostics.CodeAnalysis;

namespace SelneTro.Logging
{
    /// <summary>
    /// Context stack for nested diagnostic messages.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public interface IThreadContextStack
    {
        /// <summary>
        /// Clears all the contextual information held on this stack
        /// </summary>
        void Clear();

        /// <summary>
        /// Removes the top context from this stack
        /// </summary>
        /// <returns>
        /// The message in the context that was removed from the top
        /// of this stack
        /// </returns>
        /// <remarks>
        /// <para>
        /// Remove the top context from this stack, and return
        /// it to the caller. If this stack is empty then an
        /// empty string will be returned.
        /// </para>
        /// </remarks>
        string Pop();

        /// <summary>
        /// Pushes a new context message into this stack.
        /// </summary>
        /// <param name="message">The new context message.</param>
        /// <returns>
        /// An <see cref="IDisposable"/> that can be used to clean up
        /// the context stack.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The message will be available until the returned <see cref="IDisposable"/>
        /// is disposed. At that point the message will be removed
        /// from the stack.
        /// </para>
        /// </remarks>
        IDisposable Push(string message);

        /// <summary>
        /// Gets the current number of messages in this stack.
        /// </summary>
        int Count { get; }
    }
}
