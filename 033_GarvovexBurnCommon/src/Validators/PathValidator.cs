/*
 * Checks a path typed into the UI against separate rules. Each method returns a localized message,
 * usually after a shared base text, or an empty string when the path passes. The methods share
 * only the resource handler, so they can run in any order. Most of them use path directly, though,
 * so it must not be null, and ValidateAgainstSpaceAfterDriveInPath needs at least three
 * characters, which ValidateAgainstMinimumPathLength checks.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Garvovex.Burn.Common.Interfaces;
using System.Text.RegularExpressions;

namespace Garvovex.Burn.Common.Validators
{
    public class PathValidator : IPathValidator
    {
        private readonly IResourceHandler _resourceHandler;

        public PathValidator(IResourceHandler resourceHandler)
        {
            _resourceHandler = resourceHandler;
        }

        /// <summary>
        /// Rejects characters that Windows refuses in a path (a colon only stands after the drive
        /// letter), and a path that cannot be made full.
        /// </summary>
        public string ValidateAgainstInvalidPaths(string path)
        {
            // The search for a colon starts at index 2, so "C:\data" passes and "C:\da:ta" fails.
            // Math.Min keeps the start index inside shorter strings: for "C" the search starts at
            // 1 instead of throwing.
            if (path.IndexOfAny(Path.GetInvalidPathChars().Concat(new[] { '<', '>', '"', '|', '?', '*' }).ToArray()) >= 0 || path.IndexOf(':', Math.Min(2, path.Length)) >= 0)
            {
                return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_BASE") + _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_ILLEGAL_CHARACTERS");
            }
            try
            {
                // The full path is computed only to see whether it can be built, and the result is
                // discarded. A path that is too long gets the MAX_PATH text; argument or format
                // errors get the generic text.
                Path.GetFullPath(path);
            }
            catch (PathTooLongException)
            {
                return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_BASE") + _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_WINDOW_MAX_PATH_EXCEEDED");
            }
            catch (Exception exception) when (exception is ArgumentException || exception is NotSupportedException)
            {
                return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_BASE") + _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_ARGUMENTEXCEPTION");
            }

            return string.Empty;
        }

        public string ValidateAgainstSpecialCharactersInPath(string path)
        {
            // Only ASCII letters, digits, whitespace, colon, comma, period, underscore, hyphen and
            // backslash are allowed. "C:\Prog(x86)" or an accented letter fails. An empty string
            // matches because of the *.
            var regex = new Regex(@"^[a-zA-Z0-9\s\:,._\-\\]*$");
            return !regex.IsMatch(path) ? _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_SPECIAL_CHARACTER_FORBIDDEN") : string.Empty;
        }

        public string ValidateAgainstCharactersPostgreCannotHaveInPath(string path)
        {
            // Where Encoding.Default is an ANSI code page such as 1252, pure ASCII round-trips
            // unchanged. "é" becomes the single byte 0xE9, which UTF-8 cannot decode on its own,
            // so the strings differ and the path is rejected.
            var bytes = Encoding.Default.GetBytes(path);
            var r = Encoding.UTF8.GetString(bytes);

            if (!path.Equals(r)) return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_POSTGRE_CANNOT_USE_PATH");

            return string.Empty;
        }

        public string ValidateAgainstSpaceAfterDriveInPath(string path)
        {
            // Reads index 2 directly, so a path shorter than three characters throws
            // IndexOutOfRangeException. "C: data" fails here and "C:\data" passes.
            if (!char.IsWhiteSpace(path[2]))
            {
                return string.Empty;
            }

            return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_BASE") + _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_SPACE_AFTER_DRIVE");
        }
        
        public string ValidateAgainstUncPaths(string path)
        {
            // "\\server\share" is rejected, while "\data", with one backslash, passes this check.
            if (path.Length > 1 && path.StartsWith("\\\\"))
            {
                return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_UNC_PATH");
            }

            return string.Empty;
        }

        public string ValidateAgainstForwardSlash(string path)
        {
            if (path.Contains("/"))
            {
                return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_BASE") + _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_CONTAINS_FORWARDSLASH_CHARACTER");
            }

            return string.Empty;
        }

        public string ValidateAgainstMinimumPathLength(string path)
        {
            // Null and empty paths get the empty-path text. Four characters is the minimum, so a
            // bare root such as "C:\" is too short and "C:\a" passes.
            if (string.IsNullOrEmpty(path))
            {
                return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_BASE") + _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_EMPTY_PATH");
            }
            if (path.Length < 4)
            {
                return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_BASE") + _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_TOO_SHORT_PATH");
            }

            return string.Empty;

        }
        
        public string ValidateAgainstMaximumPathLength(string path)
        {
            // A path of exactly 100 characters passes and 101 fails. The same 100 fills the
            // placeholder in the message.
            if (path.Length > 100)
            {
                return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_BASE") + string.Format(_resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_TOO_LONG_PATH"), 100);
            }

            return string.Empty;
        }

        public string ValidateAgainstWindowsAndSubFolders(string path)
        {
            // The original method call to Environment.SystemDirectory fails for 32 bit installer running in 64 bit environments.
            // It returns "C:\\Windows\\SysWOW64" instead of "C:\\Windows\\System32".
            // By instead fetching the static windows variable we don't have this problem
            string windir = Environment.GetEnvironmentVariable("windir");
            // When windir is not set, the check is skipped instead of failing.
            if (windir == null)
            {
                return "";
            }

            // The prefix test ignores case, so "c:\WINDOWS\temp" matches a windir of "C:\Windows".
            if (path.ToLowerInvariant().StartsWith(windir.ToLowerInvariant()))
            {
                return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_BASE") + _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_WINDIR_OR_SUBFOLDER");
            }

            return string.Empty;
        }

        public string ValidateAgainstConsecutiveBackslashes(string path)
        {
            // Rejects a doubled backslash anywhere, as in "C:\a\\b". This also catches the leading
            // "\\" of UNC paths.
            if (path.Contains("\\\\"))
            {
                return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_BASE") + _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_CONSECUTIVE_BACKSLASHES");
            }

            return string.Empty;
        }

        public string ValidateAgainstRelativePaths(string path)
        {
            try
            {
                // IsPathRooted accepts "C:\data", "\data" and also the drive-relative "C:data",
                // but not "data\x".
                if (!Path.IsPathRooted(path))
                {
                    return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_BASE") + _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_RELATIVE_PATH");
                }
            }
            catch (ArgumentException)
            {
                // The path is messed up enough to give us an exception anyway,
                // so it is un-rooted with our supported definition
                // This in turn leads to a situation where we say nothing about it here,
                // but other parts of the UI will reject the input with their error messages.
            }

            return string.Empty;
        }

        public string ValidateAgainstInvalidDriveType(string path)
        {
            string root;
            try
            {
                // GetPathRoot gives "C:\" for "C:\data" but "C:" for "C:data". Because no drive
                // root equals "C:", that path falls through to the nonexistent-drive text.
                root = Path.GetPathRoot(path);
            }
            catch (ArgumentException)
            {
                // The path is messed up enough to give us an exception,
                // but we shouldn't say anything about it here since
                // other parts of the UI will reject the input with their error messages.
                return string.Empty;
            }

            DriveInfo[] info = System.IO.DriveInfo.GetDrives();

            if (string.IsNullOrEmpty(root))
            {
                return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_BASE") + _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_INVALID_ROOT_FOLDER");
            }

            foreach (var driveInfo in info)
            {
                // Roots are compared without case, so "c:\" matches drive "C:\". Only fixed drives
                // pass, and each other drive type gets its own message. A root that matches no
                // drive, such as "\\server\share", reaches the message at the end.
                if (!string.IsNullOrEmpty(driveInfo.Name) && root.ToLowerInvariant().Equals(driveInfo.RootDirectory.FullName.ToLowerInvariant()))
                {
                    switch (driveInfo.DriveType)
                    {
                        case DriveType.CDRom:
                        case DriveType.NoRootDirectory:
                        case DriveType.Ram:
                        case DriveType.Unknown:
                            return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_BASE") + _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_GENERAL_DRIVETYPE_ERROR");
                        case DriveType.Fixed:
                            return ""; // all  good
                        case DriveType.Removable:
                            return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_BASE") + _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_REMOVABLE_DEVICE");
                        case DriveType.Network:
                            return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_BASE") + _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_MAPPED_DRIVE");
                        default:
                            return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_BASE") + _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_UNKNOWN_DRIVETYPE");
                    }
                }
            }

            return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_BASE") + _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_NONEXISTENT_DRIVE");
        }

        public string ValidateAgainstProgramFiles(string path)
        {
            // The original method call to Environment.SpecialFolder.ProgramFiles fails for 32 bit installer running in 64 bit environments.
            // It returns "C:\\Program Files (x86)" instead of "C:\\Program FIles".
            // By instead fetching the static variable ProgramW6432 we don't have this problem
            string programFiles = Environment.GetEnvironmentVariable("ProgramW6432");
            // ProgramW6432 is not set on 32-bit Windows, and then the check is skipped.
            if (programFiles == null)
            {
                return "";
            }

            // The prefix test ignores case. "C:\Program Files\App" is rejected, and so is
            // "C:\Program Files (x86)\App" because it starts with the same text.
            if (path.ToLowerInvariant().StartsWith(programFiles.ToLowerInvariant()))
            {
                return _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_BASE") + _resourceHandler.GetStringResource("PATH_VALIDATION_ERROR_PROGRAMFILES");
            }
            return string.Empty;
        }
    }
}
