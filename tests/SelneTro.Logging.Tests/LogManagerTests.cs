using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net.Core;
using log4net.Layout;
using log4net.Util;
using SelneTro.Logging.Configuration;
using SelneTro.Logging.log4net.Appender;
using SelneTro.Logging.Wrappers;
using Xunit;

namespace SelneTro.Logging.Tests
{
    /// <summary>
    /// Shares the "log4net" collection, so it never runs beside other tests that reconfigure the
    /// process-wide repository.
    /// </summary>
    [Collection("log4net")]
    public class LogManagerTests
    {
        [Fact]
        public void Facility_logger_writes_rows_under_the_header_and_the_threshold()
        {
            // Each test writes to a new folder, so FacilityFile finds exactly one file per
            // facility.
            var logPath = TestSupport.NewFolder("plain");
            var logManager = TestSupport.CreateLogManager(logPath);
            var log = logManager.GetLogger(Facility.Application, GetType());

            log.Info("plain entry");
            log.Debug("below the threshold");
            log.Error("failed", new InvalidOperationException("inner\tproblem"));

            // RemoveEmptyEntries drops the empty piece after the final newline. The header plus
            // the Info and Error rows make 3 lines, so the Debug call was filtered out.
            var lines = TestSupport.ReadShared(TestSupport.FacilityFile(logPath, Facility.Application))
                .Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.StartsWith("Sequence#\tTimestamp\tLevel\tHostname\tLogger\tThread\tId\tServiceUser\tMessage\tException\tStackTrace\tId2", lines[0]);
            Assert.Equal(3, lines.Length);
            var info = lines[1].Split('\t');
            Assert.Equal("INFO", info[2]);
            // The Logger column starts with the facility name and a dot. "Application." is 12
            // characters long.
            Assert.Equal("Application." , info[4].Substring(0, 12));
            Assert.Equal("plain entry", info[8]);
            // Column 6 (Id) and column 11 (Id2) carry the same value on a row.
            Assert.Equal(info[6], info[11]);
            var error = lines[2].Split('\t');
            Assert.Equal("ERROR", error[2]);
            // Sequence numbers run on without a gap, so the filtered Debug call takes no number.
            Assert.Equal(int.Parse(info[0]) + 1, int.Parse(error[0]));
            // The tab inside the exception message must not be written as it is, because it would
            // split the Exception column.
            Assert.DoesNotContain("inner\tproblem", lines[2]);
            Assert.DoesNotContain(lines, l => l.Contains("below the threshold"));
        }

        /// <summary>
        /// Limits only the Application facility to a size of 1, so any row goes past it.
        /// </summary>
        private class SmallApplicationFiles : DefaultLoggingConfiguration
        {
            public SmallApplicationFiles()
            {
                MaxFileSizes = new[] { Tuple.Create(Facility.Application, 1L) };
            }
        }

        [Fact]
        public void File_past_its_maximum_size_rolls_to_a_timestamped_file()
        {
            var logPath = TestSupport.NewFolder("rolling");
            var logManager = TestSupport.CreateLogManager(logPath);
            logManager.SetConfiguration(new SmallApplicationFiles());
            var log = logManager.GetLogger(Facility.Application, GetType());
            string rolled = null;
            // FileRolled is static. The handler is removed in finally so it cannot catch rolls
            // from later tests.
            EventHandler<RolledFileEventArgs> onRolled = (s, e) => rolled = e.Filename;
            RolledFileEventWrapper.FileRolled += onRolled;
            try
            {
                // A 1100-character row puts the file over its limit. The loop keeps writing probes
                // until the roll is reported.
                log.Info(new string('x', 1100));
                Assert.True(TestSupport.Eventually(m => { log.Info(m); return rolled != null; }, 5));
            }
            finally
            {
                RolledFileEventWrapper.FileRolled -= onRolled;
            }

            // The rolled name holds the facility and a UTC timestamp with dots in place of colons,
            // as in "..._Application_..._yyyy-MM-ddTHH.mm.ssZ.log".
            Assert.Matches(@"_Application_.*_\d{4}-\d\d-\d\dT\d\d\.\d\d\.\d\dZ\.log$", rolled);
            Assert.Contains(new string('x', 1100), TestSupport.ReadShared(rolled));
            var current = TestSupport.ReadShared(TestSupport.FacilityFile(logPath, Facility.Application));
            // The new current file starts with the header again. TrimStart drops a UTF-8
            // byte-order mark if one was written.
            Assert.StartsWith("Sequence#", current.TrimStart('\uFEFF'));
            Assert.DoesNotContain(new string('x', 1100), current);
        }

        [Fact]
        public void File_rolled_by_size_alone_rolls_again_to_a_new_name()
        {
            var logPath = TestSupport.NewFolder("rolling-again");
            var sizedFile = Path.Combine(logPath, "sized.log");
            var logManager = TestSupport.CreateLogManager(logPath);
            logManager.SetConfiguration(new DefaultLoggingConfiguration
            {
                CustomAppenderConfigurations = new[]
                {
                    Tuple.Create(Facility.Application,
                        "<appender name=\"sized\" type=\"SelneTro.Logging.log4net.Appender.QSRollingFileAppender\">" +
                        "<file value=\"" + sizedFile + "\" /><maximumFileSize value=\"1\" />" +
                        "<layout type=\"log4net.Layout.PatternLayout\"><conversionPattern value=\"%message%newline\" /></layout></appender>")
                }
            });
            var log = logManager.GetLogger(Facility.Application, GetType());
            var rolled = new List<string>();
            // Only rolls of sized.log count here, because the facility's own file may roll as
            // well.
            EventHandler<RolledFileEventArgs> onRolled = (s, e) => { if (e.Filename.StartsWith(Path.Combine(logPath, "sized_"))) rolled.Add(e.Filename); };
            RolledFileEventWrapper.FileRolled += onRolled;
            try
            {
                // Two rolls can fall within the same second, and the second roll must still get a
                // name of its own.
                Assert.True(TestSupport.Eventually(m => { log.Info(m); return rolled.Count >= 2; }, 10));
            }
            finally
            {
                RolledFileEventWrapper.FileRolled -= onRolled;
            }

            Assert.NotEqual(rolled[0], rolled[1]);
        }

        [Fact]
        public void Background_routing_appender_writes_every_queued_row_before_it_closes()
        {
            var file = Path.Combine(TestSupport.NewFolder("routing"), "routed.log");
            // BackgroundWriting hands rows to a queue. Close has to drain that queue, and the
            // 1000-row count checks that it does.
            var appender = new RoutingFileAppender { Layout = new PatternLayout("%message%newline"), BackgroundWriting = true };
            for (int i = 0; i < 1000; i++)
            {
                var data = new LoggingEventData { Message = "row " + i, Level = Level.Info, LoggerName = "routing", Properties = new PropertiesDictionary() };
                // The target file comes from this event property, not from the appender's
                // settings.
                data.Properties["SelneTro.Logging.log4net.Appender.RoutingFileAppender.FilePath"] = file;
                appender.DoAppend(new LoggingEvent(data));
            }
            appender.Close();

            Assert.Equal(1000, File.ReadAllLines(file).Length);
        }

        [Fact]
        public void Checksummed_file_carries_row_checksums_and_a_signature_when_closed()
        {
            var logPath = TestSupport.NewFolder("signed");
            var logManager = TestSupport.CreateLogManager(logPath);
            // Both the checksum and the signature use SHA-256 here, so the test can recompute them
            // with Sha256Digest.Hex.
            logManager.SetChecksumAlgorithm(new Sha256Digest());
            logManager.SetSignatureAlgorithm(new Sha256Digest());
            var log = logManager.GetLogger(Facility.License, GetType());

            log.Info("first licence entry");
            log.Info("second licence entry");
            var file = TestSupport.FacilityFile(logPath, Facility.License);
            // Moving the logs elsewhere reconfigures log4net, which closes the file and signs it.
            logManager.SetLogFilePath(TestSupport.NewFolder("signed-next"));

            var text = TestSupport.ReadShared(file);
            // Everything before "Signature:\t" is the signed text. 11 is the length of
            // "Signature:\t".
            var signatureAt = text.IndexOf("Signature:\t", StringComparison.Ordinal);
            Assert.True(signatureAt > 0, text);
            var signed = text.Substring(0, signatureAt);
            Assert.Equal(Sha256Digest.Hex(signed), text.Substring(signatureAt + 11).Trim());

            // Skip(1) drops the header, which leaves one row per Info call.
            var rows = signed.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Skip(1).ToList();
            Assert.Equal(2, rows.Count);
            foreach (var row in rows)
            {
                // Each row ends with a tab and then the hex digest of everything up to and
                // including that tab.
                var cut = row.LastIndexOf('\t') + 1;
                Assert.Equal(Sha256Digest.Hex(row.Substring(0, cut)), row.Substring(cut));
            }
            Assert.Contains("second licence entry", rows[1]);
        }

        [Fact]
        public void Local_xml_configuration_is_validated_and_reloaded_when_the_file_changes()
        {
            var logPath = TestSupport.NewFolder("local");
            var configPath = TestSupport.NewFolder("local-config");
            var extraFile = Path.Combine(logPath, "extra.log");
            var logManager = TestSupport.CreateLogManager(logPath, configPath);
            var log = logManager.GetLogger(Facility.Application, GetType());
            var loggerName = ((global::log4net.Core.ILoggerWrapper)log).Logger.Name;
            // Removes "." plus the test type's full name from the logger name. What remains is the
            // facility-level logger that the XML attaches an appender to.
            var applicationLogger = loggerName.Substring(0, loggerName.Length - GetType().FullName.Length - 1);
            var configFile = Path.Combine(configPath, "LocalLogConfig.xml");

            File.WriteAllText(configFile,
                "<configuration><appender name=\"extra\" type=\"log4net.Appender.FileAppender\">" +
                "<file value=\"" + extraFile + "\" /><param name=\"threshold\" value=\"info\" />" +
                "<layout type=\"log4net.Layout.PatternLayout\"><conversionPattern value=\"%level %message%newline\" /></layout>" +
                "</appender><logger name=\"" + applicationLogger + "\"><appender-ref ref=\"extra\" /></logger></configuration>");
            // Each attempt logs a new message and looks for it in the "%level %message" form
            // written by the extra appender.
            Assert.True(TestSupport.Eventually(m => { log.Info(m); return File.Exists(extraFile) && TestSupport.ReadShared(extraFile).Contains("INFO " + m); }));

            // An appender without a type breaks the schema: the file is ignored and the logger
            // keeps only its own appenders.
            File.WriteAllText(configFile,
                "<configuration><appender name=\"extra\"><file value=\"" + extraFile + "\" /></appender>" +
                "<logger name=\"" + applicationLogger + "\"><appender-ref ref=\"extra\" /></logger></configuration>");
            Assert.True(TestSupport.Eventually(m => { log.Info(m); return !TestSupport.ReadShared(extraFile).Contains(m); }));
            // The probes still reached the facility's own file while the invalid configuration was
            // in place.
            Assert.Contains("probe-", TestSupport.ReadShared(TestSupport.FacilityFile(logPath, Facility.Application)));
            // A folder that does not exist gets no watcher, so this manager stops reloading.
            logManager.SetLogConfigurationFilePath(Path.Combine(configPath, "gone"));
        }

        [Fact]
        public void Custom_appender_configuration_must_have_an_appender_root()
        {
            var logManager = TestSupport.CreateLogManager(TestSupport.NewFolder("custom"));
            var config = new DefaultLoggingConfiguration
            {
                CustomAppenderConfigurations = new[] { Tuple.Create(Facility.Application, "<logger name=\"x\" />") }
            };

            // Custom appender XML whose root is not <appender> is rejected as soon as the
            // configuration is set.
            var ex = Assert.Throws<QSLoggingConfigException>(() => logManager.SetConfiguration(config));
            Assert.Equal("Appender configuration is not valid.", ex.Message);
        }
    }
}
