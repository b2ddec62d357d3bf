namespace SelneTro.Logging
{


        /// <summary>
        /// Levels rise from Debug to Fatal, and Off disables logging; the order matters for any
        /// comparison of levels.
        /// </summary>
        public enum QSLogLevel
        {

            /// <summary>
            /// The <c>Debug</c> Level designates fine-grained
            /// informational events that are most useful to debug
            /// an application.
            /// </summary>
            Debug,
            /// <summary>
            /// The <c>Info</c> level designates informational messages
            /// that highlight the progress of the application at the 
            /// highest level.
            /// </summary>
            Info,
            /// <summary>
            /// The <c>Warn</c> level designates potentially harmful situations.
            /// </summary>
            Warn,
            /// <summary>
            /// The <c>Error</c> level designates error events that 
            /// might still allow the application to continue running.
            /// </summary>
            Error,
            /// <summary>
            /// The <c>Fatal</c> level designates very severe error 
            /// events that will presumably lead the application to abort.
            /// </summary>
            Fatal,
            /// <summary>
            /// The <c>Off</c> Level is used to turn of logging.
            /// </summary>
            Off,
            All,
            /// <summary>
            /// No log instance: logging is off.
            /// </summary>
            NoInstance = Off
        }
    }
