/*
 * Keeps an on/off switch for every value of an enum type TFacility, all off at construction. Each
 * logging method checks the facility's switch. When it is on, the method writes to the log the
 * caller passes in, prefixed with "TRACE" and the facility name. When it is off, the method does
 * nothing. Activate and Deactivate flip switches and note the change on the class's own Misc
 * logger. The module registers it as a singleton per closed type, so every user of the same enum
 * sees the same switches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.Logging;
// ReSharper disable UnusedMember.Local

namespace SelneTro.Common.Logging
{
    internal class TraceLogger<TFacility> : ITraceLogger<TFacility>
        where TFacility : struct
    {
        private readonly IQSBasicLog _logger;
        private readonly IDictionary<TFacility, bool> _activeFacilities;

        public TraceLogger(IQSLogManager logManager)
        {
            // The struct constraint alone admits types like int, so the enum requirement is
            // checked at run time. For example, TraceLogger<int> throws here on construction.
            if (!typeof(TFacility).IsEnum)
            {
                throw new ArgumentException("T must be an enum type");
            }
            _logger = logManager.GetLogger(Facility.Misc, GetType());

            // Every enum value becomes a key mapped to false, so no facility traces until
            // activated.
            _activeFacilities = Enum.GetValues(typeof(TFacility)).Cast<TFacility>().ToDictionary(facility => facility,
                _ => false);
        }

        public IEnumerable<TFacility> Facilities => _activeFacilities.Keys;

        /// <summary>
        /// The indexer throws KeyNotFoundException for a value that is not a member, such as an
        /// out-of-range integer cast to TFacility.
        /// </summary>
        public bool IsActive(TFacility facility) => _activeFacilities[facility];

        /// <summary>
        /// Only this instance's table changes, but as a shared singleton it turns tracing on for
        /// every caller using this enum.
        /// </summary>
        public void Activate(TFacility facility) {
            _activeFacilities[facility] = true;
            _logger.Debug("Trace log facility activated: " + facility);
        }

        public void Deactivate(TFacility facility)
        {
            _activeFacilities[facility] = false;
            _logger.Debug("Trace log facility deactivated: " + facility);
        }

        /// <summary>
        /// The caller's log receives the output, so trace lines appear under the caller's own
        /// facility and type, not under Misc.
        /// </summary>
        public void Debug(IQSBasicLog log, TFacility facility, object message)
        {
            if (_activeFacilities[facility])
            {
                log.Debug(GetMessage(facility, message));
            }
        }

        public void Debug(IQSBasicLog log, TFacility facility, object message, Exception exception)
        {
            if (_activeFacilities[facility])
            {
                log.Debug(GetMessage(facility, message), exception);
            }
        }

        /// <summary>
        /// The format string and arguments are only formatted when the facility is active. The
        /// result is prefixed and written through plain Debug.
        /// </summary>
        public void DebugFormat(IQSBasicLog log, TFacility facility, string format, params object[] args)
        {
            if (_activeFacilities[facility])
            {
                log.Debug(GetMessage(facility, string.Format(CultureInfo.InvariantCulture, format, args)));
            }
        }

        public void Info(IQSBasicLog log, TFacility facility, object message)
        {
            if (_activeFacilities[facility])
            {
                log.Info(GetMessage(facility, message));
            }
        }

        public void Info(IQSBasicLog log, TFacility facility, object message, Exception exception)
        {
            if (_activeFacilities[facility])
            {
                log.Info(GetMessage(facility, message), exception);
            }
        }

        public void InfoFormat(IQSBasicLog log, TFacility facility, string format, params object[] args)
        {
            if (_activeFacilities[facility])
            {
                log.Info(GetMessage(facility, string.Format(CultureInfo.InvariantCulture, format, args)));
            }
        }

        public void Warn(IQSBasicLog log, TFacility facility, object message)
        {
            if (_activeFacilities[facility])
            {
                log.Warn(GetMessage(facility, message));
            }
        }

        public void Warn(IQSBasicLog log, TFacility facility, object message, Exception exception)
        {
            if (_activeFacilities[facility])
            {
                log.Warn(GetMessage(facility, message), exception);
            }
        }

        public void WarnFormat(IQSBasicLog log, TFacility facility, string format, params object[] args)
        {
            if (_activeFacilities[facility])
            {
                log.Warn(GetMessage(facility, string.Format(CultureInfo.InvariantCulture, format, args)));
            }
        }

        public void Error(IQSBasicLog log, TFacility facility, object message)
        {
            if (_activeFacilities[facility])
            {
                log.Error(GetMessage(facility, message));
            }
        }

        public void Error(IQSBasicLog log, TFacility facility, object message, Exception exception)
        {
            if (_activeFacilities[facility])
            {
                log.Error(GetMessage(facility, message), exception);
            }
        }

        public void ErrorFormat(IQSBasicLog log, TFacility facility, string format, params object[] args)
        {
            if (_activeFacilities[facility])
            {
                log.Error(GetMessage(facility, string.Format(CultureInfo.InvariantCulture, format, args)));
            }
        }

        public void Fatal(IQSBasicLog log, TFacility facility, object message)
        {
            if (_activeFacilities[facility])
            {
                log.Fatal(GetMessage(facility, message));
            }
        }

        public void Fatal(IQSBasicLog log, TFacility facility, object message, Exception exception)
        {
            if (_activeFacilities[facility])
            {
                log.Fatal(GetMessage(facility, message), exception);
            }
        }

        public void FatalFormat(IQSBasicLog log, TFacility facility, string format, params object[] args)
        {
            if (_activeFacilities[facility])
            {
                log.Fatal(GetMessage(facility, string.Format(CultureInfo.InvariantCulture, format, args)));
            }
        }

        /// <summary>
        /// Enum values print by name. For a facility Http and message "open", the text is "TRACE
        /// Http: open".
        /// </summary>
        private static string GetMessage(TFacility facility, object message)
        {
            return Format.AsInvariant($"TRACE {facility}: {message}");
        }
    }
}
