using System.IO;
using System.Linq;
using System.Security;
using System.Security.Cryptography.X509Certificates;

namespace Garvovex.Engine.Communication
{
    /// <summary>
    /// Overview:
    ///         There are two alternative methods for loading certificates:
    /// 1) Load one or more certificates from specific directory
    /// Ex. CertificateManager.LoadCertificateFromDirectory("relative/file/path", "password"). 
    /// The name of the .pfx file is always expected to be client.pfx in .NET core.
    /// 2) Load one or more certificates from Windows certificate store.
    /// Ex. CertificateManager.LoadCertificateFromStore();
    /// </summary>
    public class CertificateManager
    {
        #region internal

        public class CertificatesNotFoundInStoreException : System.Exception
        {
            public CertificatesNotFoundInStoreException(string message)
                : base(message)
            {
            }
        }

        #endregion
        
        /// <summary>
        /// Load one or more clientid certificates from Windows certificate store.
        /// </summary>
        /// <returns>A list of one or more certificates registered to client with specified Client ID.</returns>
        public static X509Certificate2Collection LoadCertificateFromStore()
        {
            // Only the current user's personal store is searched, never the machine store.
            X509Store certStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            certStore.Open(OpenFlags.ReadOnly);
            const string certificateName = "GarvovexClient";
            // Friendly names must equal the name exactly. Every match is returned, not only the
            // first.
            X509Certificate2[] certList = certStore.Certificates.Cast<X509Certificate2>().Where(c => c.FriendlyName == certificateName).ToArray();
            // The store is closed before the empty check, so both the return and the throw happen
            // after release.
            certStore.Close();

            // An empty result throws instead of returning an empty collection.
            if (certList.Any())
            {
                return new X509Certificate2Collection(certList);
            }
            else
            {
                throw new CertificatesNotFoundInStoreException("No certificate with name \"" + certificateName + "\" found in store.");
            }
        }

        /// <summary>
        /// Load clientid certificate residing in specified directory.
        /// </summary>
        /// <param name="path">The directory containing the client certificate.</param>
        /// <param name="certificatePassword">The password for the clientid certificate.</param>
        /// <returns>The clientid certificate residing in specified directory.</returns>
        public static X509Certificate2Collection LoadCertificateFromDirectory(string path, string certificatePassword)
        {
            // A null string fails in the loop below. For a certificate without a password, pass a
            // null SecureString to the other overload.
            var securePassword = new SecureString();

            foreach (var c in certificatePassword)
            {
                securePassword.AppendChar(c);
            }

            return LoadCertificateFromDirectory(path, securePassword);
        }

        /// <summary>
        /// Load clientid certificate residing in specified directory.
        /// </summary>
        /// <param name="path">The directory containing the client certificate.</param>
        /// <param name="certificatePassword">The password for the clientid certificate.</param>
        /// <returns>The clientid certificate residing in specified directory.</returns>
        public static X509Certificate2Collection LoadCertificateFromDirectory(string path, SecureString certificatePassword = null)
        {
            // The file name is always client.pfx. Only the directory varies.
            string fullPath = Path.Combine(path, "client.pfx");

            // dir check
            if (!Directory.Exists(path))
            {
                // The directory is checked before the file, so each exception names the most
                // specific missing path.
                throw new DirectoryNotFoundException(path);
            }

            // file check
            if (!File.Exists(fullPath))
            {
                throw new FileNotFoundException(fullPath);
            }

            // Only null skips the password. Any SecureString, even an empty one, uses the password
            // constructor.
            X509Certificate2 loadedCertificate = certificatePassword == null
                ? new X509Certificate2(fullPath)
                : new X509Certificate2(fullPath, certificatePassword);

            // The collection always holds exactly one certificate.
            return new X509Certificate2Collection(loadedCertificate);
        }
        
    }
}
