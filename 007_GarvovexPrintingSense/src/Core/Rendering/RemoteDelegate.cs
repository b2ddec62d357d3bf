using System;

namespace Garvovex.Printing.Sense.Core.Rendering
{
	/// <summary>
	/// Generic base class for remote delegates. Wraps an action/function and forces it to execute on the server side of remoting.
	/// </summary>
	/// <typeparam name="T">The type (System.Action/System.Func) being wrapped</typeparam>
	public abstract class RemoteDelegate<T> : MarshalByRefObject where T : class
	{
		readonly T _delegate;

		protected RemoteDelegate(T @delegate)
		{
			// A generic constraint cannot require a delegate type here, so the check is made at
			// runtime instead.
			if (!(@delegate is Delegate)) throw new InvalidCastException(String.Format("{0} is not a Delegate type", typeof(T)));
			_delegate = @delegate;
		}

		protected T Delegate { get { return _delegate; } }

		/// <summary>
		/// Overridden method that will have the effect of keeping the object alive.
		/// </summary>
		/// <returns>Always null, so the lease never expires.</returns>
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
