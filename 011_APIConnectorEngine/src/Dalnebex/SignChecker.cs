/*
 * Verifies that a connector file carries an Authenticode signature and that the signature covers
 * the file's current bytes. It also checks that the signing certificate builds a chain with online
 * revocation checks and matches one fixed serial number and thumbprint. Check is the entry point,
 * and CheckInternal runs the steps in order, throwing APIConnectorException at the first failure.
 * Check wraps any other exception in an APIConnectorException that carries the file path.
 * IsFileSignatureValid calls WinVerifyTrust through P/Invoke, using structs laid out to match the
 * native ones.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using APIConnectorInterfaces.Exceptions;

namespace APIConnectorEngine.Dalnebex
{
    /// <summary>Check that a connector is signed with an externally-obtained certificate</summary>
    public static class SignChecker
    {
        /// <summary>Check that a connector is signed with the expected certificate, and that the certificate is valid</summary>
        public static void Check(string filePath)
        {
            try
            {
                // Returns normally only when every step inside passes; there is no boolean result.
                CheckInternal(filePath);
            }
            catch (APIConnectorException)
            {
                // Already an exception that says what was checked, don't wrap it in another exception containing the same information.
                throw;
            }
            catch (Exception e)
            {
                // Unexpected exceptions, such as chain-building errors, are kept as the inner
                // exception.
                throw new APIConnectorException("Exception checking signature for '" + filePath + "'", typeof(SignChecker), e);
            }
        }

        private static void CheckInternal(string filePath)
        {
            // Checked first so that a missing file gives a clear message instead of a cryptography
            // error.
            if (!File.Exists(filePath)) throw new APIConnectorException("Could not find file '" + filePath + "'", typeof(SignChecker));
            X509Certificate2 certificate;
            try
            {
                // CreateFromSignedFile reads the signer certificate from the file's embedded
                // signature and throws for an unsigned file. It is wrapped in X509Certificate2 for
                // chain building and Thumbprint.
                certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
            }
            catch (Exception e)
            {
                throw new APIConnectorException("Exception checking certificate for '" + filePath + "'", typeof(SignChecker), e);
            }
            // Extracting the certificate does not prove the file is unmodified; WinVerifyTrust
            // checks that the signed hash matches the file's contents.
            if (!IsFileSignatureValid(filePath))
            {
                throw new APIConnectorException("File signature not valid for '" + filePath + "'", typeof(SignChecker));
            }
            // Revocation is checked online for every chain element except the root, waiting up to
            // one minute for retrieval. NoFlag means no chain error is ignored.
            var chain = new X509Chain
                            {
                                ChainPolicy =
                                    {
                                        RevocationFlag = X509RevocationFlag.ExcludeRoot,
                                        RevocationMode = X509RevocationMode.Online,
                                        UrlRetrievalTimeout = new TimeSpan(0, 1, 0),
                                        VerificationFlags = X509VerificationFlags.NoFlag
                                    }
                            };
            if (chain.Build(certificate))
            {
                // Upper-casing both sides makes the hex comparison case-insensitive.
                if (certificate.SerialNumber.ToUpperInvariant() !=
                    "03460facf8de7a782f837fb0efc72678".ToUpperInvariant())
                {
                    throw new APIConnectorException("Certificate serial number not valid for '" + filePath + "'", typeof(SignChecker));
                }

                // Both checks must pass, so a certificate with the same serial number but
                // different content is still rejected.
                if (certificate.Thumbprint.ToUpperInvariant() !=
                    "774c46828b857c7c1ae1d571c06d012f07ad0861".ToUpperInvariant())
                {
                    throw new APIConnectorException("Certificate thumbprint not valid for '" + filePath + "'", typeof(SignChecker));
                }
            }
            else
            {
                // Build returns false for any chain problem, including revocation or expiry; the
                // specific status is not reported.
                throw new APIConnectorException("Certificate chain not valid for '" + filePath + "'", typeof(SignChecker));
            }
        }

        /// <summary>
        /// Sequential layout keeps the fields in declared order so they marshal to the native
        /// file-info layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct WinTrustFileInfo
        {
            public uint cbStruct;
            public IntPtr pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        /// <summary>
        /// Field order and types must stay in step with the native trust-data struct, because it is
        /// passed by ref directly to WinVerifyTrust.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct WinTrustData
        {
            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public uint dwUIChoice;
            public uint fdwRevocationChecks;
            public uint dwUnionChoice;
            public IntPtr pFile;
            public uint dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public uint dwProvFlags;
            public uint dwUIContext;
            public IntPtr pSignatureSettings;
        }

        /// <summary>
        /// Unicode CharSet matches the UTF-16 path string. The function returns zero when
        /// verification succeeds.
        /// </summary>
        [DllImport("wintrust.dll", CharSet = CharSet.Unicode)]
        private static extern int WinVerifyTrust(IntPtr hwnd, ref Guid pgActionID, ref WinTrustData pWVTData);

        /// <summary>Verify the Authenticode signature covers the file's current contents</summary>
        private static bool IsFileSignatureValid(string filePath)
        {
            // The action GUID selects which verification policy WinVerifyTrust applies.
            var action = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");
            // Copied to unmanaged memory because the struct holds a raw pointer rather than a
            // managed string.
            IntPtr path = Marshal.StringToHGlobalUni(filePath);
            IntPtr fileInfoPtr = IntPtr.Zero;
            try
            {
                // cbStruct is set to the marshalled size, which the native side reads to learn the
                // struct's size.
                var fileInfo = new WinTrustFileInfo { cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo)), pcwszFilePath = path };
                fileInfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustFileInfo)));
                // fDeleteOld is false because the block was just allocated and holds no earlier
                // structure.
                Marshal.StructureToPtr(fileInfo, fileInfoPtr, false);
                // dwUnionChoice 1 makes pFile the member that is read; dwUIChoice 2 suppresses UI.
                // Revocation checks here are off, since X509Chain handles revocation afterwards.
                var data = new WinTrustData
                               {
                                   cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustData)),
                                   dwUIChoice = 2,
                                   fdwRevocationChecks = 0,
                                   dwUnionChoice = 1,
                                   pFile = fileInfoPtr
                               };
                // Any nonzero result, whether an untrusted signature or an error code, counts as
                // invalid.
                return WinVerifyTrust(IntPtr.Zero, ref action, ref data) == 0;
            }
            finally
            {
                // Both unmanaged blocks are freed even if marshalling throws. fileInfoPtr is
                // guarded because its allocation may not have happened.
                if (fileInfoPtr != IntPtr.Zero) Marshal.FreeHGlobal(fileInfoPtr);
                Marshal.FreeHGlobal(path);
            }
        }
    }
}
