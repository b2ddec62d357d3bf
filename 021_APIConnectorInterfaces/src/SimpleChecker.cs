/*
 * A path permission checker that ignores the path and answers every check with one fixed flag.
 * ALLOW_ALL grants and ALLOW_NONE denies, and a plain new SimpleChecker() also denies because the
 * flag defaults to false.
 */
using APIConnectorInterfaces.Exceptions;
using System;
using APIConnectorInterfaces.Interfaces;

namespace APIConnectorInterfaces
{
    public class SimpleChecker : Interfaces.IPathPermissionChecker
    {
        public static readonly Interfaces.IPathPermissionChecker ALLOW_NONE = new SimpleChecker() { _allowAll = false };
        public static readonly Interfaces.IPathPermissionChecker ALLOW_ALL = new SimpleChecker() { _allowAll = true };

        private bool _allowAll;

        public bool AllowedAccess(string path)
        {
            return _allowAll;
        }

        /// <summary>
        /// Throws a plain System.Exception rather than a project exception type, so callers must
        /// catch Exception to handle a denial.
        /// </summary>
        public void ThrowExceptionIfAccessNotAllowed(string path)
        {
            if (!_allowAll)
                throw new Exception("Access to path " + path + " is denied. This can be changed using the FileSystemAccessAllowedPaths setting in deploy.config");
        }
    }
}
