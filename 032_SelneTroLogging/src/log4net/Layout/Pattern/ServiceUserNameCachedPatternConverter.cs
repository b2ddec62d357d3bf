/*
 * Writes the name of the Windows account the process runs under into log lines. Where
 * WindowsIdentity.User works, names are cached by account SID in a shared ring of 1000 entries, so
 * repeated lookups skip reading the identity's name; otherwise the name is read from the identity
 * on every call. A SecurityException while reading the current identity yields an empty name
 * instead of failing the log call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Globalization;
using System.Security;
using System.Security.Principal;
using log4net.Core;
using log4net.Layout.Pattern;
using log4net.Util;

namespace SelneTro.Logging.log4net.Layout.Pattern
{
    public class ServiceUserNameCachedPatternConverter : PatternLayoutConverter
    {
        #region Fields

        private const int CACHESIZE = 1000;

        /// <summary>
        /// Checked once, when the type is initialised, and reused for every later conversion.
        /// </summary>
        private static readonly bool _isWindowsIdentityUserImplemented = IsWindowsIdentityUserImplemented();
        private static readonly Type _declaringType = typeof(ServiceUserNameCachedPatternConverter);
        private static readonly ValueCache<SecurityIdentifier, string> _userNameCache = new ValueCache<SecurityIdentifier, string>(CACHESIZE);

        #endregion

        #region PatternLayoutConverter override

        protected override void Convert(TextWriter writer, LoggingEvent loggingEvent)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            if (loggingEvent == null)
            {
                throw new ArgumentNullException("loggingEvent");
            }

            // Each call reads the current identity again, so impersonation on the logging thread
            // changes the name that is written.
            writer.Write(GetUserName());
        }

        #endregion

        #region private methods

        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "securityIdentifier")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "WindowsIdentity")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "log4net.Util.LogLog.Debug(System.Type,System.String)")]
        private static bool IsWindowsIdentityUserImplemented()
        {
            try
            {
                // Reading User is only a probe: on platforms without SID support it throws
                // NotImplementedException, which is the case this check detects.
                var windowsIdentity = WindowsIdentity.GetCurrent();
                if (windowsIdentity != null)
                {
#pragma warning disable 168
                    var securityIdentifier = windowsIdentity.User;
#pragma warning restore 168
                    return true;
                }
            }
            catch (NotImplementedException)
            {
                LogLog.Debug(_declaringType, "WindowsIdentity.User() is not implemented.");
            }
            catch (SecurityException)
            {
                LogLog.Debug(_declaringType, "Security exception while trying to get current windows identity. Error Ignored. Empty user name.");
            }

            // A null identity or either caught exception means SIDs are not used as cache keys.
            return false;
        }

        /// <summary>
        /// If running on platform where <see cref="WindowsIdentity.User"/> is not implemented, we cannot use SID as key for cache so use <see cref="WindowsIdentity.Name"/>.
        /// </summary>
        /// <returns><see cref="WindowsIdentity.User"/> or <see cref="WindowsIdentity.Name"/>, depending on the platform.</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "log4net.Util.LogLog.Debug(System.Type,System.String)")]
        private static string GetUserName()
        {
            try
            {
                var windowsIdentity = WindowsIdentity.GetCurrent();
                if (windowsIdentity != null)
                {
                    return _isWindowsIdentityUserImplemented
                        ? GetUserNameFromCache(windowsIdentity)
                        : windowsIdentity.Name;
                }
                
                return string.Empty;
            }
            catch (SecurityException) // For platforms that don't have permission
            {
                LogLog.Debug(_declaringType, "Security exception while trying to get current windows identity. Error Ignored. Empty user name.");
                return string.Empty;
            }
        }

        private static string GetUserNameFromCache(WindowsIdentity windowsIdentity)
        {
            // The SID is the cache key because it identifies the account; the cached value is the
            // display name.
            var sid = windowsIdentity.User;

            if (sid != null)
            {
                // try to get userName for sid form cache
                var identity = _userNameCache.Get(sid);
                // A cached name is returned without reading windowsIdentity.Name again.
                if (identity != null)
                {
                    return identity;
                }

                // If not found in cache, add result to the cache
                var identityString = windowsIdentity.Name.ToString(CultureInfo.InvariantCulture);
                if (identityString != null)
                {
                    // The new entry goes into the next ring slot and overwrites the oldest entry
                    // once all 1000 slots are full.
                    _userNameCache.Add(sid, identityString);
                    return identityString;
                }
            }
            else
            {
                // Fallback in case WindowsIdentity.User is null as well
                var windowsIdentityName = windowsIdentity.Name;
                if (windowsIdentityName != null)
                {
                    return windowsIdentityName;
                }
            }

            // Reached when no name is available, so the caller writes an empty string.
            return string.Empty;
        }

        #endregion
    }
}
