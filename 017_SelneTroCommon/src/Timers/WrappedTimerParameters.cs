using System;
using System.Threading;
using SelneTro.ExtendedFramework;

namespace SelneTro.Common.Timers
{
    /// <summary>
    /// WrappedTimer parameters
    /// </summary>
    public class WrappedTimerParameters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WrappedTimerParameters" /> class.
        /// </summary>
        /// <param name="delay">The delay.</param>
        /// <param name="period">The period.</param>
        /// <param name="action">The action.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="postCancellationAction">The post cancellation action.</param>
        /// <exception cref="ArgumentNullException">action</exception>
        public WrappedTimerParameters(TimeSpan delay, TimeSpan period, Action action, CancellationToken cancellationToken, Action postCancellationAction = null)
        {
            // Only the action is required; a null post-cancellation action becomes a no-op, so
            // callers can invoke it without checking for null.
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            CancellationToken = cancellationToken;
            Delay = delay;
            Period = period;
            Action = action;
            // Delay and Period are passed straight to Timer, so negative values other than -1 ms
            // make Timer throw when the WrappedTimer is built.
            PostCancellationAction = postCancellationAction ?? (() => { });
        }

        /// <summary>
        /// Gets or sets the cancellation token.
        /// </summary>
        /// <value>
        /// The cancellation token.
        /// </value>
        public CancellationToken CancellationToken { get; set; }

        /// <summary>
        /// Gets or sets the delay.
        /// </summary>
        /// <value>
        /// The delay.
        /// </value>
        public TimeSpan Delay { get; set; }

        /// <summary>
        /// Gets or sets the period.
        /// </summary>
        /// <value>
        /// The period.
        /// </value>
        public TimeSpan Period { get; set; }

        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>
        /// The action.
        /// </value>
        public Action Action { get; set; }

        /// <summary>
        /// Gets or sets the post cancellation action.
        /// </summary>
        /// <value>
        /// The post cancellation action.
        /// </value>
        public Action PostCancellationAction { get; set; }
    }
}
