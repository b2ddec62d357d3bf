/*
 * Produces TCP client wrappers by accepting from a listener or by connecting to a URI, delivering
 * each through onComplete or onError. TC is covariant, so a factory of a derived wrapper type can
 * serve where ITcpClientWrapper is expected.
 */
using System;
using System.Net.Sockets;

namespace SelneTro.Common.Communication.Tcp
{
	public interface ITcpClientWrapperFactory<out TC> where TC : ITcpClientWrapper
	{
		void AcceptTcpClient(TcpListener listener, Action<TC> onComplete, Action<Exception> onError);

		void NewAndConnectedTcpClient(Uri targetUri, Action<TC> onComplete, Action<Exception> onError);
	}
}
