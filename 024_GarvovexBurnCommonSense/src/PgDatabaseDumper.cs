/*
 * Dumps every database of a PostgreSQL server to a file by running pg_dumpall through cmd.exe as
 * the postgres user. First, a temporary pgpass file holding the superuser password is written, and
 * its path is passed in the PGPASSFILE environment variable. The finally block deletes that file
 * whether the dump succeeds, fails or throws. Errors reach the caller through the logger callback
 * and a false return instead of as exceptions.
 */
using System;
using System.Collections.Generic;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Sense.Interfaces;

namespace Garvovex.Burn.Common.Sense
{
    public class PgDatabaseDumper : IDatabaseDumper
    {
        private string _hostname;
        private string _port;
        private string _superUserPassword;
        private readonly string _binariesDir;
        private readonly string _pgPassFile;
        private readonly IProgramRunner _programRunner;
        private readonly IFileSystemManager _fileSystemManager;
        private Action<string> _logger;

        public PgDatabaseDumper(
            string hostname,
            string port,
            string superUserPassword,
            string binariesDir,
            IProgramRunner programRunner,
            IFileSystemManager fileSystemManager,
            Action<string> logger)
        {
            _hostname = hostname;
            _port = port;
            _superUserPassword = superUserPassword;
            _binariesDir = binariesDir;
            _programRunner = programRunner;
            _fileSystemManager = fileSystemManager;
            _logger = logger;

            // A fixed path under the common application data folder, so the password file lands in
            // the same place on every call.
            _pgPassFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + FileConstants.PROGRAM_DATA_CONFIGURATION_SUBDIR + @"\pgpass.conf";
        }

        public bool DumpDatabase(string dumpFilePath)
        {
            try
            {
                CreatePgPassFile();

                Dictionary<string, string> envVariables = new Dictionary<string, string>();
                envVariables.Add("PGPASSFILE", _pgPassFile);

                List<string> processOut = new List<string>();
                List<string> processErr = new List<string>();
                // The outer quotes after /c let cmd keep the quoted executable path and the quoted
                // redirect target intact. -w stops pg_dumpall from prompting, so a missing
                // password makes it fail instead of waiting.
                int exitCode = _programRunner.RunCommandsUsingProgram(
                    "cmd.exe",
                    "/c \"\"" + _binariesDir + "\\pg_dumpall.exe\" -p \"" + _port + "\" -U postgres -w > \"" + dumpFilePath + "\"\"",
                    new List<string>(),
                    processOut,
                    processErr,
                    envVariables);

                // On a non-zero exit code, both captured output streams are logged after the
                // header line.
                if (exitCode != 0)
                {
                    _logger("Error when dumping database");
                    processOut.ForEach(x => _logger(x));
                    processErr.ForEach(x => _logger(x));
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                _logger("Exception when dumping database: " + e.Message);
                return false;
            }
            finally
            {
                RemovePgPassFile();
            }
        }

        private void CreatePgPassFile()
        {
            //if superUserPassword is blank don't need to create pgpass file
            if (string.IsNullOrEmpty(_superUserPassword))
            {
                // PGPASSFILE still names this path, which then points at no file.
                return;
            }

            // pgpass fields are host:port:database:user:password, and * matches any database.
            // Backslashes are escaped before colons, so pa:s\w becomes pa\:s\\w. Reversing the
            // order would double the backslash added for the colon.
            string pgpass = _hostname + ":" + _port + ":*:postgres:" + _superUserPassword.Replace(@"\", @"\\").Replace(":", @"\:");

            _fileSystemManager.CreateFileAndSaveText(_pgPassFile, pgpass);
        }

        private void RemovePgPassFile()
        {
            _fileSystemManager.DeleteFileIfExist(_pgPassFile);
        }
    }
}
