using System;

namespace Garvovex.Printing.Sense.Core.Rendering
{
	#region Remote Action With 1 or 2 args.
	/// <summary>
	/// Wrapped delegates run in the AppDomain that created them. Only the proxy crosses the
	/// remoting boundary.
	/// </summary>
	public sealed class RemoteAction<T> : RemoteDelegate<Action<T>>
	{
		/// <summary>
		/// The constructor is private, so instances come only from the implicit conversion or Wrap.
		/// </summary>
		RemoteAction(Action<T> @delegate) : base(@delegate) { }

		public static implicit operator RemoteAction<T>(Action<T> action)
		{
			return new RemoteAction<T>(action);
		}

		public void Execute(T obj)
		{
			this.Delegate(obj);
		}
	}

	public sealed class RemoteAction<T1, T2> : RemoteDelegate<Action<T1, T2>>
	{
		RemoteAction(Action<T1, T2> @delegate) : base(@delegate) { }

		public static implicit operator RemoteAction<T1, T2>(Action<T1, T2> action)
		{
			return new RemoteAction<T1, T2>(action);
		}

		public void Execute(T1 arg1, T2 arg2)
		{
			this.Delegate(arg1, arg2);
		}
	}
	#endregion

	/// <summary>
	/// Essentially a wrapper around a System.Action that stores everything on the server side.
	/// This class can be passed back and forth over a remoting link between applications.
	/// </summary>
	public sealed class RemoteAction : RemoteDelegate<Action>
	{
		RemoteAction(Action @delegate) : base(@delegate) { }

		public static implicit operator RemoteAction(Action action)
		{
			return new RemoteAction(action);
		}

		public void Execute()
		{
			this.Delegate();
		}
		/// <summary>
		/// Wrap an <see cref="Action"/> in order to pass through AppDomains. 
		/// <para>
		/// The <paramref name="action"/> parameter will actually be executed in this instance's AppDomain.
		/// </para>
		/// </summary>
		/// <param name="action">An <see cref="Action"/> object that will execute in this instance's local AppDomain across a remote boundary.</param>
		/// <returns>A new <see cref="RemoteAction"/> object that can traverse AppDomain boundaries. When the <see cref="RemoteAction"/> object is called locally, the <paramref name="action"/> given to Wrap will execute locally as well.</returns>
		public static RemoteAction Wrap(Action action)
		{
			// This cast goes through the implicit operator, which builds a new wrapper on each
			// call.
			return (RemoteAction) action;
		}

		/// <summary>
		/// Wrap an <see cref="Action"/> in order to pass through AppDomains. The object on which this <see cref="Action"/> is executed will execute within this instance's AppDomain.
		/// </summary>
		/// <typeparam name="T"><see cref="Type"/> of the first argument passed to <paramref name="action"/> during execution.</typeparam>
		/// <param name="action">An <see cref="Action"/> object that will execute in this instance's local AppDomain across a remote boundary.</param>
		/// <returns>A new <see cref="RemoteAction"/> object that can traverse AppDomain boundaries. When the <see cref="RemoteAction"/> object is called locally, the <paramref name="action"/> given to Wrap will execute locally as well.</returns>
		public static RemoteAction<T> Wrap<T>(Action<T> action)
		{
			return (RemoteAction<T>)action;
		}
	}
}
