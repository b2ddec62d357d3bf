/*
 * Decides whether the local configuration file at a fixed path exists and is no larger than a byte
 * limit, and records the outcome as flags and an error message on the shared LogConfiguration.
 * Process resets both flags to false, checks existence through the injected file-system
 * abstraction, then checks size only if the file was found. Access failures from either check are
 * caught and turned into an ErrorMessage, and the affected flag stays false.
 */
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.Logging.Configuration.Filters;
using SelneTro.Logging.Utility;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security;

namespace SelneTro.Logging.Configuration.Filters
{
    public class FileInfoFilter : IFileInfoFilter
    {
        private readonly IFileSystemUtil _fileSystemUtil;
        /// <summary>
        /// Inclusive upper bound in bytes: with 1024, a 1024-byte file passes, while a 1025-byte
        /// file fails with "Maximum file size is 1024 bytes."
        /// </summary>
        private readonly long _maxFileSize;
        private readonly string _filePath;

        public FileInfoFilter(IFileSystemUtil fileSystemUtil, long maxFileSize, string filePath)
        {
            ParameterUtility.CheckNotNull(fileSystemUtil, "fileSystemUtil");
            ParameterUtility.CheckNotNull(filePath, nameof(filePath));
            _fileSystemUtil = fileSystemUtil;
            _maxFileSize = maxFileSize;
            _filePath = filePath;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void Process(LogConfiguration data)
        {
            // Both flags are reset first, so a check that throws, or a size check skipped for a
            // missing file, leaves its flag false rather than a value from an earlier run on the
            // same object.
            data.IsLocalConfigPresent = false;
            data.IsLocalConfigValid = false;
            IsLocalConfigPresent(data);
            // This must follow the existence check, because the size check returns at once unless
            // IsLocalConfigPresent is true.
            IsLocalConfigValid(data);
        }

        private void IsLocalConfigValid(LogConfiguration data)
        {
            if (!data.IsLocalConfigPresent)
            {
                return;
            }
            try
            {
                data.IsLocalConfigValid = _fileSystemUtil.FileLength(_filePath) <= _maxFileSize;
                if (!data.IsLocalConfigValid)
                {
                    data.ErrorMessage = Format.AsInvariant($"Maximum file size is {_maxFileSize} bytes.");
                }
            }
            catch (SecurityException ex)
            {
                // Only these four exception types become an ErrorMessage; anything else thrown by
                // the file-system call reaches the caller of Process.
                data.ErrorMessage = "There was an error trying to access the file: " + ex.Message;
            }
            catch (UnauthorizedAccessException ex)
            {
                data.ErrorMessage = "There was an error trying to access the file: " + ex.Message;
            }
            catch (PathTooLongException ex)
            {
                data.ErrorMessage = "There was an error trying to access the file: " + ex.Message;
            }
            catch (NotSupportedException ex)
            {
                data.ErrorMessage = "There was an error trying to access the file: " + ex.Message;
            }
        }

        private void IsLocalConfigPresent(LogConfiguration data)
        {
            try
            {
                data.IsLocalConfigPresent = _fileSystemUtil.FileExists(_filePath);
            }
            catch (SecurityException ex)
            {
                data.ErrorMessage = "There was an error trying to access the file: " + ex.Message;
            }
            catch (UnauthorizedAccessException ex)
            {
                data.ErrorMessage = "There was an error trying to access the file: " + ex.Message;
            }
            catch (PathTooLongException ex)
            {
                data.ErrorMessage = "There was an error trying to access the file " + ex.Message;
            }
            catch (NotSupportedException ex)
            {
                data.ErrorMessage = "There was an error trying to access the file: " + ex.Message;
            }
        }
    }
}
