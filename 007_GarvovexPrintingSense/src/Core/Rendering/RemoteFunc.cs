using System;

namespace Garvovex.Printing.Sense.Core.Rendering
{
	#region Remote Functions with 0, 1, or 2 args.
	/// <summary>
	/// Like <see cref="RemoteAction&lt;T&gt;"/> but for functions that return a value.
	/// </summary>
	public sealed class RemoteFunc<TResult> : RemoteDelegate<Func<TResult>>
	{
		RemoteFunc(Func<TResult> @delegate) : base(@delegate) { }

		public static implicit operator RemoteFunc<TResult>(Func<TResult> func)
		{
			return new RemoteFunc<TResult>(func);
		}

		public TResult Execute()
		{
			return this.Delegate();
		}

		/// <summary>
		/// Wrap an <see cref="Func&lt;T&gt;"/> in order to pass through AppDomains.
		/// </summary>
		/// <param name="func">A <see cref="Func&lt;T&gt;"/> object that will execute in this instance's local AppDomain across a remote boundary.</param>
		/// <returns>A new <see cref="RemoteFunc&lt;T&gt;"/> object that can traverse AppDomain boundaries. When the <see cref="RemoteFunc&lt;T&gt;"/> object is called locally, the <paramref name="func"/> given to Wrap will execute locally as well.</returns>
		public static RemoteFunc<TResult> Wrap(Func<TResult> func)
		{
			// Each call goes through the implicit operator and creates a new wrapper.
			return (RemoteFunc<TResult>) func;
		}

		/// <summary>
		/// Wrap an <see cref="Func&lt;T&gt;"/> in order to pass through AppDomains.
		/// </summary>
		/// <typeparam name="T">The type of object appearing as the first parameter of <paramref name="func"/>.</typeparam>
		/// <param name="func">A <see cref="Func&lt;T&gt;"/> object that will execute in this instance's local AppDomain across a remote boundary.</param>
		/// <returns>A new <see cref="RemoteFunc&lt;T&gt;"/> object that can traverse AppDomain boundaries. When the <see cref="RemoteFunc&lt;T&gt;"/> object is called locally, the <paramref name="func"/> given to Wrap will execute locally as well.</returns>
		public static RemoteFunc<T, TResult> Wrap<T>(Func<T, TResult> func)
		{
			return (RemoteFunc<T, TResult>)func;
		}

		/// <summary>
		/// This is a convenience overload. The result is the two-argument RemoteFunc, not
		/// RemoteFunc&lt;TResult&gt;.
		/// </summary>
		public static RemoteFunc<T1, T2, TResult> Wrap<T1, T2>(Func<T1, T2, TResult> func)
		{
			return (RemoteFunc<T1, T2, TResult>)func;
		}
	}
	public sealed class RemoteFunc<T, TResult> : RemoteDelegate<Func<T, TResult>>
	{
		RemoteFunc(Func<T, TResult> @delegate) : base(@delegate) { }

		public static implicit operator RemoteFunc<T, TResult>(Func<T, TResult> func)
		{
			return new RemoteFunc<T, TResult>(func);
		}

		public TResult Execute(T arg)
		{
			return this.Delegate(arg);
		}
	}

	public sealed class RemoteFunc<T1, T2, TResult> : RemoteDelegate<Func<T1, T2, TResult>>
	{
		RemoteFunc(Func<T1, T2, TResult> @delegate) : base(@delegate) { }

		public static implicit operator RemoteFunc<T1, T2, TResult>(Func<T1, T2, TResult> func)
		{
			return new RemoteFunc<T1, T2, TResult>(func);
		}

		public TResult Execute(T1 arg1, T2 arg2)
		{
			return this.Delegate(arg1, arg2);
		}
	}
	#endregion
}
