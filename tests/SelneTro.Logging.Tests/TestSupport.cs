using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Autofac;
using SelneTro.Logging.Ioc;
using Xunit;

namespace SelneTro.Logging.Tests
{
    /// <summary>log4net's repository is one per process: the tests that configure it run one at a time.</summary>
    [CollectionDefinition("log4net", DisableParallelization = true)]
    public class Log4NetCollection
    {
    }

    /// <summary>The digest a host hands to the checksum appender (SHA-256).</summary>
    public class Sha256Digest : IDigestAlgorithm
    {
        public byte[] Digest(byte[] input)
        {
            using (var sha = SHA256.Create())
                return sha.ComputeHash(input);
        }

        public static string Hex(string text) =>
            string.Concat(new Sha256Digest().Digest(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
    }

    public static class TestSupport
    {
        /// <summary>SenseHome of the tests' App.config.</summary>
        public const string SenseHome = "/tmp/selnetro-logging-tests";

        /// <summary>The log manager as the program builds it: the logging module in an Autofac container.</summary>
        public static IQSLogManager CreateLogManager(string logPath, string configPath = null)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<LogInjectionModule>();
            var logManager = builder.Build().Resolve<IQSLogManager>();
            logManager.SetLogFilePath(logPath);
            if (configPath != null)
                logManager.SetLogConfigurationFilePath(configPath);
            return logManager;
        }

        public static string NewFolder(string name)
        {
            var path = Path.Combine(SenseHome, "runs", name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(path);
            return path;
        }

        public static string ReadShared(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
                return reader.ReadToEnd();
        }

        public static string FacilityFile(string logPath, Facility facility) =>
            Directory.GetFiles(logPath, "*_" + facility + "_*.txt", SearchOption.AllDirectories).Single();

        /// <summary>Logs a fresh message until the check on it holds (a file watcher reacts later).</summary>
        public static bool Eventually(Func<string, bool> logAndCheck, int seconds = 20)
        {
            var until = DateTime.UtcNow.AddSeconds(seconds);
            for (int i = 0; DateTime.UtcNow < until; i++)
            {
                if (logAndCheck("probe-" + i + "-" + Guid.NewGuid().ToString("N")))
                    return true;
                Thread.Sleep(200);
            }
            return false;
        }
    }
}
