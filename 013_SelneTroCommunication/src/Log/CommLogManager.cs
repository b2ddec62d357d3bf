/*
 * Hands out loggers by passing each request to the injected factory, so that delegate alone
 * decides what a logger is and whether instances are shared.
 */
using System;

namespace SelneTro.Communication.Log
{
    public class CommLogManager : ICommLogManager
    {
        private readonly Func<CommLogFacility, Type, ICommLog> _logFactory;

        public CommLogManager(Func<CommLogFacility, Type, ICommLog> logFactory)
        {
            _logFactory = logFactory;
        }

        public ICommLog GetLogger(CommLogFacility facility, Type declaringType)
        {
            return _logFactory(facility, declaringType);
        }
    }
}
