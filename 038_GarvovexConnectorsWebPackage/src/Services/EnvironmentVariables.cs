using System;
using System.IO;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace Garvovex.Connectors.WebPackage.Services
{
    public class EnvironmentVariables : IEnvironmentVariables
    {
        /// <summary>
        /// Get environment variable. Note, value might be the *file* path to the actual variable if it's satisfying the file-path convention.
        /// Check the convention and use "GetSecret" for that case. For example: in Kubernetes, a convention for things that are Secrets
        /// </summary>
        /// <param name="key">Name of the environment key to get the value of. Note, value might be the *file* path to the actual variable.</param>
        /// <returns></returns>
        public string Get(string key)
        {
            return Environment.GetEnvironmentVariable(key);
        }

        /// <summary>
        /// It's a convention for these things that are supposed to be secrets, to come from a mounted volume
        /// (exposed as kubernetes secrets in the case of Kubernetes deployments).
        /// Hence, files that end with _FILE are actually the path for the entire paylaod, where the file is the value
        /// of the secret itself. If the key is exactly that, we strip the _FILE part of it and call that as the key
        /// to apply the logic of reading secrets from files.
        ///
        /// This process is transparent to the caller: which is Connector devs, hence the logic of checking whether it's
        /// a .._FILE which is a Secret (mounted file in kubernetes/docker) or not (valid key with a plain text value)
        /// is done here and transparently.
        /// </summary>
        /// <param name="filePathEnvironmentVariable"></param>
        /// <param name="logger"></param>
        /// <returns></returns>
        public string GetSecret(string filePathEnvironmentVariable, IQwcLogger logger)
        {
            string path = Environment.GetEnvironmentVariable(filePathEnvironmentVariable);
            // Secret given as a file path. Read the secret from that file.
            if (!string.IsNullOrEmpty(path))
            {
                // A path that is set but points at no file yields null and never falls back on the
                // key without the _FILE suffix.
                if (File.Exists(path))
                {
                    string text = File.ReadAllText(path);
                    // An empty secret file is treated the same as a missing one, so callers only
                    // ever see null or non-empty text.
                    if (string.IsNullOrEmpty(text))
                    {
                        logger.Trace(this, $"GetSecret: Contents of {path} from key {filePathEnvironmentVariable} empty - returning null", null);
                        return null;
                    }
                    return text;
                }
                logger.Trace(this, $"GetSecret: File {path} from key {filePathEnvironmentVariable} does not exist - returning null", null);
                return null;
            }
            // Secret given as a ENV key directly. So:
            // If the given key ends with _FILE and has no value, fall back on the key without the _FILE suffix.
            if (filePathEnvironmentVariable.EndsWith("_FILE"))
            {
                // Strips the five-character suffix, e.g. "DB_PASS_FILE" becomes "DB_PASS".
                string keyWithoutFile = filePathEnvironmentVariable.Substring(0,
                    filePathEnvironmentVariable.Length - "_FILE".Length);
                string value = Environment.GetEnvironmentVariable(keyWithoutFile);
                if (!string.IsNullOrEmpty(value))
                {
                    logger.Trace(this, $"GetSecret: Falling back on key {keyWithoutFile} for {filePathEnvironmentVariable}", null);
                    return value;
                }
            }
            logger.Trace(this, $"GetSecret: No value found for key {filePathEnvironmentVariable} - returning null", null);
            return null;
        }

        public void Set(string key, string value)
        {
            // Changes the variable for the current process only; a null value removes it.
            Environment.SetEnvironmentVariable(key, value);
        }
    }
}
