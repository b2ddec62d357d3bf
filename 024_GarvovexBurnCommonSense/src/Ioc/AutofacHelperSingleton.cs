/*
 * A process-wide holder for one Autofac container. Init creates a builder, callers register
 * modules or objects on it, and Build turns it into the container that GetObject resolves from.
 * The order matters: GetObject needs Build to have run, and registrations made after Build do not
 * reach the built container.
 */
using Autofac;
using System;

namespace Garvovex.Burn.Common.Sense.Ioc
{
    /// <summary>
    /// Helper singleton class for handling autofac initialization.
    /// See Singleton.cs for info why Singleton pattern is used.
    /// </summary>
    public class AutofacHelperSingleton : Singleton<AutofacHelperSingleton>
    {
        private ContainerBuilder _containerBuilder;
        private IContainer _container;
        
        public T GetObject<T>()
        {
            return _container.Resolve<T>();
        }

        public T GetObject<T>(Type type) where T : class
        {
            // Resolves by runtime type and casts with as, so an object that is not a T comes back
            // as null instead of throwing.
            return _container.Resolve(type) as T;
        }

        protected override void Init()
        {
            _containerBuilder = new ContainerBuilder();
        }

        public void RegisterModule<T>() where T : Module, new() 
        {
            _containerBuilder.RegisterModule<T>();
        }

        public void Register<T>(T obj)
        {
            // The lambda returns the same captured object, so every resolve yields that one
            // instance.
            _containerBuilder.Register(context => obj);
        }

        public void Build()
        {
            _container = _containerBuilder.Build();
        }
    }
}
