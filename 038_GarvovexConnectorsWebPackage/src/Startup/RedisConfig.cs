/*
 * Builds the Redis connection string from environment settings and publishes it as
 * REDIS_CONNECTIONSTRING. It starts from REDIS_URI, adds a client name when none is present, and
 * appends the password that GetSecret reads from REDIS_PASSWORD_FILE when one is returned. When
 * REDIS_URI is empty or unset, REDIS_CONNECTIONSTRING is left untouched.
 */
using System.Diagnostics;
using System.Security.AccessControl;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Garvovex.Connectors.WebPackage.Services;

namespace Garvovex.Connectors.WebPackage.Startup
{
    public class RedisConfig
    {
        private readonly IEnvironmentVariables _envVars;
        private readonly IQwcLogger _logger;

        public RedisConfig(IEnvironmentVariables envVars, IQwcLogger logger)
        {
            _envVars = envVars;
            _logger = logger;
        }

        public void SetRedisConfigString()
        {
            var redisUrl = _envVars.Get("REDIS_URI");

            if (!string.IsNullOrEmpty(redisUrl))
            {
                _logger.Trace(this, "Redis URI found in 'REDIS_URI'");

                var redisStr = redisUrl;
                // Upper-casing makes the check case-insensitive, so "Name=x" counts as present;
                // "host:6379" becomes "host:6379,name=qwc".
                if (!redisUrl.ToUpperInvariant().Contains("NAME="))
                {
                    redisStr += ",name=qwc";
                }
                var redisPwd = _envVars.GetSecret("REDIS_PASSWORD_FILE", _logger);
                if (!string.IsNullOrEmpty(redisPwd))
                {
                    // The log line masks the password, and the real value is appended only after
                    // logging.
                    _logger.Trace(this, "Setting REDIS_CONNECTIONSTRING to: " + redisStr + ",password=****");
                    redisStr = redisStr + ",password=" + redisPwd;
                }
                else
                {
                    _logger.Trace(this, "Setting REDIS_CONNECTIONSTRING to: " + redisStr);
                }
                _envVars.Set("REDIS_CONNECTIONSTRING", redisStr);
            }
            else
            {
                _logger.Trace(this, "Redis URI not found in 'REDIS_URI'");
            }
        }
    }
}
