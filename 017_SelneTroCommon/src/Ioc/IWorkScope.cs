/*
 * Runs a caller's delegate inside a work scope, with type parameters naming the delegate's inputs.
 * It comes in synchronous and asynchronous forms, with or without a result. A final group also
 * takes an ICallContext.
 */
using System;
using System.Threading.Tasks;
using SelneTro.Common.Communication.REST.Server;

namespace SelneTro.Common.Ioc
{
    /// <summary>
    /// Represents a scope of work. All instances of a type registered with InstancePerRequest or with Transient 
    /// will be the same instance within a work scope
    /// </summary>
    public interface IWorkScope
    {
        #region Synchronous methods

        #region Methods with a return value
        /// <summary>
        /// The last type parameter is the result and the others are inputs. For example, Work&lt;A,
        /// B, R&gt; takes a Func&lt;A, B, R&gt; and returns its R.
        /// </summary>
        TResult Work<T, TResult>(Func<T, TResult> func);
        TResult Work<T, T2, TResult>(Func<T, T2, TResult> func);
        TResult Work<T, T2, T3, TResult>(Func<T, T2, T3, TResult> func);
        TResult Work<T, T2, T3, T4, TResult>(Func<T, T2, T3, T4, TResult> func);
        #endregion

        #region Async methods with a return value
        /// <summary>
        /// Async counterpart: the func returns Task&lt;TResult&gt;, and so does the method, so
        /// callers await the value.
        /// </summary>
        Task<TResult> WorkAsync<T, TResult>(Func<T, Task<TResult>> func);
        Task<TResult> WorkAsync<T, T2, TResult>(Func<T, T2, Task<TResult>> func);
        Task<TResult> WorkAsync<T, T2, T3, TResult>(Func<T, T2, T3, Task<TResult>> func);
        /// <summary>
        /// This overload takes five inputs. In this group the input counts are one, two, three and
        /// five.
        /// </summary>
        Task<TResult> WorkAsync<T, T2, T3, T4, T5, TResult>(Func<T, T2, T3, T4, T5, Task<TResult>> func);
        #endregion

        #region Methods without a return value
        /// <summary>
        /// Void forms take an Action with one to five inputs.
        /// </summary>
        void Work<T>(Action<T> action);
        void Work<T, T2>(Action<T, T2> action);
        void Work<T, T2, T3>(Action<T, T2, T3> action);
        void Work<T, T2, T3, T4>(Action<T, T2, T3, T4> action);
        void Work<T, T2, T3, T4, T5>(Action<T, T2, T3, T4, T5> action);
        #endregion

        #endregion

        #region Async methods without a return value
        /// <summary>
        /// Async void forms take a Task-returning Func with one to five inputs and return a Task to
        /// await.
        /// </summary>
        Task WorkAsync<T>(Func<T, Task> func);
        Task WorkAsync<T, T2>(Func<T, T2, Task> func);
        Task WorkAsync<T, T2, T3>(Func<T, T2, T3, Task> func);
        Task WorkAsync<T, T2, T3, T4>(Func<T, T2, T3, T4, Task> func);
        Task WorkAsync<T, T2, T3, T4, T5>(Func<T, T2, T3, T4, T5, Task> func);
        #endregion

        #region Work context methods

        /// <summary>
        /// These overloads add an ICallContext argument. Forms with a result take one or two
        /// inputs; void forms take one to five.
        /// </summary>
        TResult Work<T, TResult>(Func<T, TResult> func, ICallContext callContext);
        TResult Work<T, T2, TResult>(Func<T, T2, TResult> func, ICallContext callContext);
        void Work<T>(Action<T> action, ICallContext callContext);
        void Work<T, T2>(Action<T, T2> action, ICallContext callContext);
        void Work<T, T2, T3>(Action<T, T2, T3> action, ICallContext callContext);
        void Work<T, T2, T3, T4>(Action<T, T2, T3, T4> action, ICallContext callContext);
        void Work<T, T2, T3, T4, T5>(Action<T, T2, T3, T4, T5> action, ICallContext callContext);
        #endregion
    }
}
