/*
 * Marks a REST handler method with how RESTLogEngine logs it after completion: which audit or
 * service logs to write and the use case, service and security class to record; ManualLogging
 * skips automatic logging.
 */
using System;

namespace SelneTro.Common.Logging
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RESTMethodLoggingAttribute : Attribute
    {
        /// <summary>
        /// Every flag starts off and every enum starts at Undefined, matching the attribute
        /// RESTLogEngine substitutes when a method has none.
        /// </summary>
        public RESTMethodLoggingAttribute()
        {
            AuditActivityLog = false;
            AuditSecurityLog = false;
            AuditServiceLog = false;
            SecurityClassType = SecurityClass.Undefined;
            UseCase = Logging.UseCase.Undefined;
            Service = GarvovexService.Undefined;
            ManualLogging = false;
        }

        public bool AuditActivityLog { get; set; }

        public SecurityClass SecurityClassType { get; set; }

        public UseCase UseCase { get; set; }

        public GarvovexService Service { get; set; }

        public bool AuditSecurityLog { get; set; }

        public bool AuditServiceLog { get; set; }

        public bool ManualLogging { get; set; }
    }
}
