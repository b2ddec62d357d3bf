/*
 * Chooses the product variant the connector runs under and builds the matching IProductServices. A
 * deploy.config beside the executing assembly is checked first, and only a ProductVariantName of
 * "QSEoW" selects Qseow, which also passes on the parsed config. When the file is absent or names
 * another variant, the IS_QCS environment variable decides.
 */
using System.IO;
using System.Reflection;
using APIConnectorEngine.Dalnebex;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using CaldaRix.Startup;

namespace Garvovex.Connectors.WebPackage.Startup
{
    public static class ConfigFactory
    {
        public static IProductServices Build()
        {
            var exeDirectoryName = new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName;
            var deployConfigFilepath = Path.Combine(exeDirectoryName, "deploy.config");

            DeployConfig deployConfig = null;
            eProductVariant? env;

            if (System.IO.File.Exists(deployConfigFilepath))
            {
                deployConfig = DeployConfig.Read(deployConfigFilepath);
                if (deployConfig.ProductVariantName == "QSEoW")
                    env = eProductVariant.Qseow;
                else
                    env = null;
            }
            else
            {
                env = null;
            }

            if (env == null)
            {
                var envVars = new Services.EnvironmentVariables();
                string s = envVars.Get("IS_QCS");

                // The comparison is exact and case-sensitive: only "true" gives GarvovexCloud,
                // while "TRUE", any other value or an unset variable gives K8S.
                env = s == "true" ? eProductVariant.GarvovexCloud : eProductVariant.K8S;
            }
            switch (env)
            {
                case eProductVariant.K8S:
                case eProductVariant.GarvovexCloud:
                     return new ProductServices_K8s(env.Value);
                case eProductVariant.Qseow:
                    // deployConfig is non-null here, because Qseow is set only after the file was
                    // read.
                    return new ProductServices_QSEoW(deployConfig, env.Value);
                default:
                    throw new QwcException($"Unexpected {nameof(eProductVariant)}={env}");
            }
        }
    }
}
