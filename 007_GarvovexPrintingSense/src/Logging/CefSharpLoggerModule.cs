/*
 * Registers, on request, one shared logger factory for the CefSharp renderer that gets each type's
 * log from log4net's LogManager.
 */
using Autofac;
using Autofac.Builder;
using Garvovex.Printing.Rendering.CefSharp;
using log4net;
using System;

namespace Garvovex.Printing.Sense.Logging
{
    class CefSharpLoggerModule : ICefSharpLoggerModule
    {
        /// <summary>
        /// Returns the registration builder so the caller can configure it further.
        /// </summary>
        public IRegistrationBuilder<ICefSharpLoggerFactory, ConcreteReflectionActivatorData, SingleRegistrationStyle> CreateILoggerFactory(ContainerBuilder builder)
        {
            return builder.RegisterType<Factory>().As<ICefSharpLoggerFactory>().SingleInstance();
        }

        private class Factory : ICefSharpLoggerFactory
        {
            public ILog GetLog(Type type)
            {
                return LogManager.GetLogger(type);
            }
        }
    }
}
