/*
 * Holds four certificates, for client, service, service cluster and root, as password-protected
 * exported bytes, and turns them into live certificate objects on demand. Data is the serializable
 * byte container, built either from raw arrays or by exporting certificates. UnlockPackage
 * rebuilds each certificate through the injected factory using the password; the public properties
 * stay null until that succeeds. Dispose releases whichever certificates were created.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using Autofac;
using Newtonsoft.Json;
using SelneTro.Communication.Security.Certificates;
using SelneTro.Logging;

namespace SelneTro.Common.Security.Certificates
{
	public sealed class CertPackage : IDisposable
	{
		private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;

		private readonly IQSLog _log;
		private readonly IOwnedDotNetCertFactory _factory;
		/// <summary>
		/// These four are null until UnlockPackage runs without an exception, and they are reset to
		/// null if it throws.
		/// </summary>
		private IOwnedDotNetCert _clientCert;
		private IOwnedDotNetCert _serviceCert;
		private IOwnedDotNetCert _serviceClusterCert;
		private IOwnedDotNetCert _rootPublicCert;

		public CertPackage(Data certPackageData, IQSLogManager logManager, IOwnedDotNetCertFactory factory)
		{
			_factory = factory;
			_log = logManager.GetLogger(Facility.Security, _declaringType);

			CertData = certPackageData;
			_log.Info("CertPackage created");
		}

		public IDotNetCert ClientCert
		{
			get { return _clientCert; }
		}

		public IDotNetCert ServiceCert
		{
			get { return _serviceCert; }
		}

		public IDotNetCert ServiceClusterCert
		{
			get { return _serviceClusterCert; }
		}

		public IDotNetCert RootPublicCert
		{
			get { return _rootPublicCert; }
		}

		/// <summary>
		/// Only the four byte arrays are data members, so this is the form in which a package is
		/// stored or sent.
		/// </summary>
		[DataContract]
		public class Data
		{
			[DataMember]
			internal byte[] _expClnt;
			[DataMember]
			internal byte[] _expServ;
			[DataMember]
			internal byte[] _expServCluster;
			[DataMember]
			internal byte[] _expRootPk;

			public Data()
			{
			}

			public Data(byte[] expClnt, byte[] expServ, byte[] expServCluster, byte[] expRootPk) : this()
			{
				_expClnt = expClnt;
				_expServ = expServ;
				_expServCluster = expServCluster;
				_expRootPk = expRootPk;
			}

			/// <summary>
			/// Client, service and multi-node certificates are exported as PFX with the password,
			/// so their private keys are included. The root is exported as a public-only
			/// certificate unless includePrivateKeyForRoot is true.
			/// </summary>
			public Data(string password, IDotNetCert rootCert, IDotNetCert clientCert, IDotNetCert serviceCert, IDotNetCert multiNodeCert, bool includePrivateKeyForRoot = false)
				: this(
					Serialize(password, X509ContentType.Pfx, clientCert),
					Serialize(password, X509ContentType.Pfx, serviceCert),
					Serialize(password, X509ContentType.Pfx, multiNodeCert),
					Serialize(password, includePrivateKeyForRoot ? X509ContentType.Pfx : X509ContentType.Cert, rootCert)
					)
			{
			}
		}

		public Data CertData { get; private set; }

		/// <summary>
		/// The client certificate goes into the current-user store location and the other three
		/// into the local-machine location. It returns true whenever no exception is thrown, while
		/// IsSuccessfullyUnlocked decides whether the log says successful or unsuccessful.
		/// </summary>
		public bool UnlockPackage(string password)
		{
			try
			{
				_clientCert = Deserialize(password, StoreLocation.CurrentUser, CertData._expClnt);
				_serviceCert = Deserialize(password, StoreLocation.LocalMachine, CertData._expServ);
 				_serviceClusterCert = Deserialize(password, StoreLocation.LocalMachine, CertData._expServCluster);
				_rootPublicCert = Deserialize(password, StoreLocation.LocalMachine, CertData._expRootPk);

				_log.Info("CertPackage " + (IsSuccessfullyUnlocked() ? "" : "un") + "successfully unlocked");

				return true;
			}
			catch (Exception e)
			{
				// A wrong password or malformed bytes surface here as an exception from the
				// factory.
				_log.Error("Failed to unlock package: ", e);

				// cleanup
				_clientCert = null;
				_serviceCert = null;
				_serviceClusterCert = null;
				_rootPublicCert = null;

				return false;
			}
		}

		/// <summary>
		/// True only when all four certificates are non-null.
		/// </summary>
		public bool IsSuccessfullyUnlocked()
		{
			return _clientCert != null &&
				_serviceCert != null &&
				_serviceClusterCert != null &&
				_rootPublicCert != null;
		}

		private IOwnedDotNetCert Deserialize(string password, StoreLocation storeLocation, byte[] raw)
		{
			return _factory.Create(raw, storeLocation, password);
		}	

		private static byte[] Serialize(string password, X509ContentType ct, IDotNetCert cert)
		{
			return cert.Export(ct, password);
		}

		/// <summary>
		/// Skips null fields, so it can be called before any unlock.
		/// </summary>
		public void Dispose()
		{
			if (_clientCert != null)
			{
				_clientCert.Dispose();
			}
			if (_serviceCert != null)
			{
				_serviceCert.Dispose();
			}
			if (_serviceClusterCert != null)
			{
				_serviceClusterCert.Dispose();
			}
			if (_rootPublicCert != null)
			{
				_rootPublicCert.Dispose();
			}
		}
	}
}
