using System;
using System.IO;
using Garvovex.Engine.Communication;
using Xunit;

namespace Garvovex.Engine.Tests
{
    public class CertificateManagerTests
    {
        /// <summary>
        /// The data folder sits beside the test binaries and holds the client pfx that the first
        /// test opens with its password.
        /// </summary>
        private static readonly string DataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        [Fact]
        public void LoadCertificateFromDirectory_reads_client_pfx_with_its_password()
        {
            var certificates = CertificateManager.LoadCertificateFromDirectory(DataFolder, "secret");

            Assert.Equal(1, certificates.Count);
            Assert.Equal("CN=GarvovexClient", certificates[0].Subject);
        }

        [Fact]
        public void LoadCertificateFromDirectory_names_what_is_missing()
        {
            var emptyFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // A missing folder and an existing but empty folder fail with different exception
            // types, so a caller can tell which one is missing.
            Assert.Throws<DirectoryNotFoundException>(() => CertificateManager.LoadCertificateFromDirectory(emptyFolder));
            Directory.CreateDirectory(emptyFolder);
            try
            {
                Assert.Throws<FileNotFoundException>(() => CertificateManager.LoadCertificateFromDirectory(emptyFolder));
            }
            finally
            {
                // Delete without the recursive flag succeeds only because the folder is still
                // empty.
                Directory.Delete(emptyFolder);
            }
        }
    }
}
