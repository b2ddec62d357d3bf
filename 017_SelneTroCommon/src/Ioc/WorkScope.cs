/*
 * Runs a delegate inside a fresh child lifetime scope. Each overload opens the scope, resolves the
 * delegate's parameter types from it in order, invokes the delegate, then disposes the scope and
 * the instances it owns. The overloads differ by parameter count, by return shape, and by whether
 * the scope comes from BeginLifetimeScope or from the injected factory given a call context. Async
 * overloads await inside the using block, so the scope outlives the task. Synchronous Func
 * overloads assert that the delegate does not return a Task, since such a task would keep running
 * after its components' scope is disposed.
 */
using System;
using System.Threading.Tasks;

using Autofac;

using SelneTro.Common.Communication.REST.Server;
using SelneTro.ExtendedFramework;

namespace SelneTro.Common.Ioc
{
	/// <summary>
	/// Autofac implementation of <see cref="IWorkScope"/>
	/// </summary>
	internal class WorkScope : IWorkScope
	{
		/// <summary>
		/// Parent of every child scope opened here, so its registrations and shared instances are
		/// visible to the components resolved in them.
		/// </summary>
		private readonly ILifetimeScope _containingScope;
		/// <summary>
		/// Used only by the ICallContext overloads, to build their child scope instead of calling
		/// BeginLifetimeScope.
		/// </summary>
		private readonly IChildWorkScopeFactory _childWorkScopeFactory;

		public WorkScope(ILifetimeScope containingScope, IChildWorkScopeFactory childWorkScopeFactory)
		{
			_containingScope = containingScope;
			_childWorkScopeFactory = childWorkScopeFactory;
		}

		/// <summary>
		/// Each call gets its own scope, so components registered per lifetime scope are new for
		/// every call. Whatever func returns is handed back after the scope is disposed, so
		/// returning a disposable component resolved here would give the caller an object that has
		/// already been disposed.
		/// </summary>
		public TResult Work<T, TResult>(Func<T, TResult> func)
		{
			// The delegate's declared return type is checked: a Func<T, Task<int>> passed here
			// fails the check, because TResult becomes Task<int>.
			DebugUtil.Assert(
				!typeof(Task).IsAssignableFrom(func.Method.ReturnType),
				"Call to synchronous Workscope.Work with Task-returning Func"); // To use WorkAsync instead

			using (var childScope = _containingScope.BeginLifetimeScope()) {
				// If a Resolve throws, func is not called and the using block still disposes the
				// scope.
				var scopedResolved1 = childScope.Resolve<T>();

				return func(scopedResolved1);
			}
		}

		public TResult Work<T, T2, TResult>(Func<T, T2, TResult> func)
		{
			DebugUtil.Assert(
				!typeof(Task).IsAssignableFrom(func.Method.ReturnType),
				"Call to synchronous Workscope.Work with Task-returning Func"); // To use WorkAsync instead

			using (var childScope = _containingScope.BeginLifetimeScope()) {
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();

				return func(scopedResolved1, scopedResolved2);
			}
		}

		/// <summary>
		/// All three types are resolved from the same child scope, so a service registered per
		/// lifetime scope is the same instance if two parameters ask for it.
		/// </summary>
		public TResult Work<T, T2, T3, TResult>(Func<T, T2, T3, TResult> func)
		{
			DebugUtil.Assert(
				!typeof(Task).IsAssignableFrom(func.Method.ReturnType),
				"Call to synchronous Workscope.Work with Task-returning Func"); // To use WorkAsync instead

			using (var childScope = _containingScope.BeginLifetimeScope()) {
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();
				var scopedResolved3 = childScope.Resolve<T3>();

				return func(scopedResolved1, scopedResolved2, scopedResolved3);
			}
		}

		/// <summary>
		/// Same pattern as the single-parameter Func overload, resolving T through T4 in that
		/// order.
		/// </summary>
		public TResult Work<T, T2, T3, T4, TResult>(Func<T, T2, T3, T4, TResult> func)
		{
			DebugUtil.Assert(
				!typeof(Task).IsAssignableFrom(func.Method.ReturnType),
				"Call to synchronous Workscope.Work with Task-returning Func"); // To use WorkAsync instead

			using (var childScope = _containingScope.BeginLifetimeScope()) {
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();
				var scopedResolved3 = childScope.Resolve<T3>();
				var scopedResolved4 = childScope.Resolve<T4>();

				return func(scopedResolved1, scopedResolved2, scopedResolved3, scopedResolved4);
			}
		}

		/// <summary>
		/// The await is inside the using block, so the scope and its components stay alive until
		/// the returned task completes, including when it faults.
		/// </summary>
		public async Task<TResult> WorkAsync<T, TResult>(Func<T, Task<TResult>> func)
		{
			using (var childScope = _containingScope.BeginLifetimeScope())
			{
				var scopedResolved1 = childScope.Resolve<T>();
				// An exception from func surfaces through the returned task after the scope has
				// been disposed.
				return await func(scopedResolved1);
			}
		}

		public async Task<TResult> WorkAsync<T, T2, TResult>(Func<T, T2, Task<TResult>> func)
		{
			using (var childScope = _containingScope.BeginLifetimeScope())
			{
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();

				return await func(scopedResolved1, scopedResolved2);
			}
		}

		/// <summary>
		/// This variant returns no value, but the scope still lasts until the task finishes.
		/// </summary>
		public async Task WorkAsync<T>(Func<T, Task> func)
		{
			using (var childScope = _containingScope.BeginLifetimeScope())
			{
				var scopedResolved1 = childScope.Resolve<T>();
				await func(scopedResolved1);
			}
		}

		public async Task WorkAsync<T, T2>(Func<T, T2, Task> func)
		{
			using (var childScope = _containingScope.BeginLifetimeScope())
			{
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();

				await func(scopedResolved1, scopedResolved2);
			}
		}

		public async Task WorkAsync<T, T2, T3>(Func<T, T2, T3, Task> func)
		{
			using (var childScope = _containingScope.BeginLifetimeScope())
			{
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();
				var scopedResolved3 = childScope.Resolve<T3>();

				await func(scopedResolved1, scopedResolved2, scopedResolved3);
			}
		}

		public async Task WorkAsync<T, T2, T3, T4>(Func<T, T2, T3, T4, Task> func)
		{
			using (var childScope = _containingScope.BeginLifetimeScope())
			{
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();
				var scopedResolved3 = childScope.Resolve<T3>();
				var scopedResolved4 = childScope.Resolve<T4>();

				await func(scopedResolved1, scopedResolved2, scopedResolved3, scopedResolved4);
			}
		}

		/// <summary>
		/// For this result-returning async variant with three parameters, the result is produced
		/// before the scope is disposed.
		/// </summary>
		public async Task<TResult> WorkAsync<T, T2, T3, TResult>(Func<T, T2, T3, Task<TResult>> func)
		{
			using (var childScope = _containingScope.BeginLifetimeScope())
			{
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();
				var scopedResolved3 = childScope.Resolve<T3>();

				return await func(scopedResolved1, scopedResolved2, scopedResolved3);
			}
		}

		/// <summary>
		/// If resolving a later type fails, the instances already created for earlier parameters
		/// are released along with the scope.
		/// </summary>
		public async Task WorkAsync<T, T2, T3, T4, T5>(Func<T, T2, T3, T4, T5, Task> func)
		{
			using (var childScope = _containingScope.BeginLifetimeScope())
			{
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();
				var scopedResolved3 = childScope.Resolve<T3>();
				var scopedResolved4 = childScope.Resolve<T4>();
				var scopedResolved5 = childScope.Resolve<T5>();

				await func(scopedResolved1, scopedResolved2, scopedResolved3, scopedResolved4, scopedResolved5);
			}
		}

		public async Task<TResult> WorkAsync<T, T2, T3, T4, T5, TResult>(Func<T, T2, T3, T4, T5, Task<TResult>> func)
		{
			using (var childScope = _containingScope.BeginLifetimeScope())
			{
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();
				var scopedResolved3 = childScope.Resolve<T3>();
				var scopedResolved4 = childScope.Resolve<T4>();
				var scopedResolved5 = childScope.Resolve<T5>();
				return await func(scopedResolved1, scopedResolved2, scopedResolved3, scopedResolved4, scopedResolved5);
			}
		}


		/// <summary>
		/// The Action overloads carry no Task check and dispose the scope as soon as the action
		/// returns.
		/// </summary>
		public void Work<T>(Action<T> action)
		{
			using (var childScope = _containingScope.BeginLifetimeScope())
			{
				var scopedResolved1 = childScope.Resolve<T>();
				action(scopedResolved1);
			}
		}

		public void Work<T, T2>(Action<T, T2> action)
		{
			using (var childScope = _containingScope.BeginLifetimeScope())
			{
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();

				action(scopedResolved1, scopedResolved2);
			}
		}

		/// <summary>
		/// Unlike the other two-parameter Action overload, this one also passes the child scope so
		/// the action can resolve more services mid-work. The action must not keep that scope,
		/// which is disposed when the action returns.
		/// </summary>
		public void Work<T, T2>(Action<T, T2, ILifetimeScope> action)
		{
			using (var childScope = _containingScope.BeginLifetimeScope())
			{
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();

				action(scopedResolved1, scopedResolved2, childScope);
			}
		}

		public void Work<T, T2, T3>(Action<T, T2, T3> action)
		{
			using (var childScope = _containingScope.BeginLifetimeScope())
			{
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();
				var scopedResolved3 = childScope.Resolve<T3>();

				action(scopedResolved1, scopedResolved2, scopedResolved3);
			}
		}

		public void Work<T, T2, T3, T4>(Action<T, T2, T3, T4> action)
		{
			using (var childScope = _containingScope.BeginLifetimeScope())
			{
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();
				var scopedResolved3 = childScope.Resolve<T3>();
				var scopedResolved4 = childScope.Resolve<T4>();

				action(scopedResolved1, scopedResolved2, scopedResolved3, scopedResolved4);
			}
		}

		public void Work<T, T2, T3, T4, T5>(Action<T, T2, T3, T4, T5> action)
		{
			using (var childScope = _containingScope.BeginLifetimeScope())
			{
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();
				var scopedResolved3 = childScope.Resolve<T3>();
				var scopedResolved4 = childScope.Resolve<T4>();
				var scopedResolved5 = childScope.Resolve<T5>();

				action(scopedResolved1, scopedResolved2, scopedResolved3, scopedResolved4, scopedResolved5);
			}
		}


		/// <summary>
		/// Same as the single-parameter Func overload, except that the child scope is built by the
		/// factory from the containing scope and the call context.
		/// </summary>
		public TResult Work<T, TResult>(Func<T, TResult> func, ICallContext callContext)
		{
			DebugUtil.Assert(
				!typeof(Task).IsAssignableFrom(func.Method.ReturnType),
				"Call to synchronous Workscope.Work with Task-returning Func"); // To use WorkAsync instead

			// The factory's result is disposed by the using block, just like a plain lifetime
			// scope.
			using (var childScope = _childWorkScopeFactory.CreateWithCallContext(_containingScope, callContext)) {
				var scopedResolved1 = childScope.Resolve<T>();

				return func(scopedResolved1);
			}
		}

		public TResult Work<T, T2, TResult>(Func<T, T2, TResult> func, ICallContext callContext)
		{
			DebugUtil.Assert(
				!typeof(Task).IsAssignableFrom(func.Method.ReturnType),
				"Call to synchronous Workscope.Work with Task-returning Func"); // To use WorkAsync instead

			using (var childScope = _childWorkScopeFactory.CreateWithCallContext(_containingScope, callContext)) {
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();

				return func(scopedResolved1, scopedResolved2);
			}
		}

		/// <summary>
		/// As with the plain Action overloads, this call-context variant has no Task check.
		/// </summary>
		public void Work<T>(Action<T> action, ICallContext callContext)
		{
			using (var childScope = _childWorkScopeFactory.CreateWithCallContext(_containingScope, callContext))
			{
				var scopedResolved1 = childScope.Resolve<T>();
				action(scopedResolved1);
			}
		}

		/// <summary>
		/// Both types come from the factory-built scope for this call context.
		/// </summary>
		public void Work<T, T2>(Action<T, T2> action, ICallContext callContext)
		{
			using (var childScope = _childWorkScopeFactory.CreateWithCallContext(_containingScope, callContext))
			{
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();

				action(scopedResolved1, scopedResolved2);
			}
		}

		public void Work<T, T2, T3>(Action<T, T2, T3> action, ICallContext callContext)
		{
			using (var childScope = _childWorkScopeFactory.CreateWithCallContext(_containingScope, callContext))
			{
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();
				var scopedResolved3 = childScope.Resolve<T3>();

				action(scopedResolved1, scopedResolved2, scopedResolved3);
			}
		}

		public void Work<T, T2, T3, T4>(Action<T, T2, T3, T4> action, ICallContext callContext)
		{
			using (var childScope = _childWorkScopeFactory.CreateWithCallContext(_containingScope, callContext))
			{
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();
				var scopedResolved3 = childScope.Resolve<T3>();
				var scopedResolved4 = childScope.Resolve<T4>();

				action(scopedResolved1, scopedResolved2, scopedResolved3, scopedResolved4);
			}
		}

		/// <summary>
		/// This overload resolves five types in order from the factory-built scope before running
		/// the action.
		/// </summary>
		public void Work<T, T2, T3, T4, T5>(Action<T, T2, T3, T4, T5> action, ICallContext callContext)
		{
			using (var childScope = _childWorkScopeFactory.CreateWithCallContext(_containingScope, callContext))
			{
				var scopedResolved1 = childScope.Resolve<T>();
				var scopedResolved2 = childScope.Resolve<T2>();
				var scopedResolved3 = childScope.Resolve<T3>();
				var scopedResolved4 = childScope.Resolve<T4>();
				var scopedResolved5 = childScope.Resolve<T5>();

				action(scopedResolved1, scopedResolved2, scopedResolved3, scopedResolved4, scopedResolved5);
			}
		}
	}
}
