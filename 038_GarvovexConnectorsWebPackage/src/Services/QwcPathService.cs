/*
 * Builds and creates on demand the directories the connector stores data in. Most paths sit under
 * a root taken from PathService.AppDataPath, while the keys folder is built separately under the
 * user's ApplicationData folder. Per-user folders name the user by a hash rather than by the raw
 * id, and the id is validated first.
 */
using System;
using System.IO;
using static APIConnectorInterfaces.Helpers;
using Garvovex.Connectors.SDK.Common.Properties;
using Garvovex.Connectors.SDK.Common.Services;

namespace Garvovex.Connectors.WebPackage.Services
{
    public sealed class QwcPathService : IPathService
    {
        private readonly string _root;

        /// <summary>
        /// The public constructor fixes the root to PathService.AppDataPath; the private one exists
        /// only to receive that value.
        /// </summary>
        public QwcPathService() : this(PathService.AppDataPath)
        {
        }

        private readonly string _keysSubPath = "QwcKeys";

        private QwcPathService(string root)
        {
            _root = root;
        }

        /// <summary>
        /// Always throws NotSupportedException; it never returns a service.
        /// </summary>
        public static IPathService QwcPathServiceDnc()
        {
            throw new NotSupportedException($"This {nameof(QwcPathServiceDnc)} is only for dotnet core.");
        }

        public string KeysPath()
        {
            // Ignores _root; the result is ApplicationData, then the
            // LocalizableResourcesUI.Garvovex resource value, then "QwcKeys".
            string keysDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                LocalizableResourcesUI.Garvovex, _keysSubPath);
            EnsureExists(keysDir);
            return keysDir;
        }

        public string SubPath(string subPath, bool ensureCreated = true)
        {
            // The root is created even when ensureCreated is false; only the leaf directory is
            // optional.
            EnsureExists(_root);
            string dir = Path.Combine(_root, subPath);
            if (ensureCreated)
            {
                EnsureExists(dir);
            }
            return dir;
        }

        public string SourceDir(string connectorId, bool ensureCreated = true)
        {
            return SubPath(connectorId, ensureCreated);
        }

        public string SourceAndUserDir(string connectorId, string userId, bool ensureCreated = true)
        {
            string subPathForUserId = GetSubPathForUserId(userId);
            // Path.Combine with one argument returns it unchanged, so connector "abc" yields the
            // folder "abc_User_" followed by the hash.
            string culture = Path.Combine(connectorId + "_" + subPathForUserId);
            return SubPath(culture, ensureCreated);
        }

        private static void EnsureExists(string dir)
        {
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }

        private static string GetSubPathForUserId(string userId)
        {
            // Throws QwcException for a blank or not-passed id before any hashing.
            UserIdChecker.Check(userId);

            return "User_" + Util.Sha1HashNotSecure(userId);
        }
    }
}
