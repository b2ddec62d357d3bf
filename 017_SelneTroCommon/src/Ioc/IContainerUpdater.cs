/*
 * Applies a caller-supplied action to an Autofac ContainerBuilder to update the container.
 */
using Autofac;
using System;

namespace SelneTro.Common.Ioc
{
    public interface IContainerUpdater
    {
        void UpdateContainer(Action<ContainerBuilder> updateAction);
    }
}
