/*
 * Carries one GUID under a lowercase property named value.
 */
namespace Garvovex.Printing.Sense.Repository
{
    using System;

    public class NotificationReturnValue
    {
        public Guid value { get; set; }
    }

}
