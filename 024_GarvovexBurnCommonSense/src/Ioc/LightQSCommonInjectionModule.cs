/*
 * Autofac module that pulls in the communication module and registers the DNS, network interface
 * and WMI services. Each is registered as one shared instance, exposed under every interface it
 * implements.
 */
using System;
using Autofac;
using Garvovex.Burn.Common.Sense.Helpers;
using SelneTro.Common;
using SelneTro.Communication.Ioc;
using SelneTro.Net.Dns;
using SelneTro.Net;
using SelneTro.Net.Management;

namespace Garvovex.Burn.Common.Sense.Ioc
{
    public class LightQSCommonInjectionModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            //Verify if container is null
            if (builder == null)
            {
                throw new ArgumentNullException("builder");
            }

            // Because the communication module is registered here, any container that loads this
            // module gets its registrations too.
            builder.RegisterModule<CommunicationInjectionModule>();
            builder.RegisterType<CompleteDnsHandler>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<LightDnsWrapper>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<DnsClient>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<NetworkInterfaceInformation>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<WindowsManagementInstrumentation>().AsImplementedInterfaces().SingleInstance();
        }
    }
}
