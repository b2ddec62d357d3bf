using System;
using System.Reflection;
using APIConnectorInterfaces.Exceptions;

namespace APIConnectorEngine.Dalnebex
{
    /// <summary>
    /// This is a small container class in order to use the using() pattern.
    /// </summary>
    internal sealed class DefaultAssemblyResolver : IDisposable
    {
        public Assembly Assembly { get; }

        /// <summary>
        /// Loads the file into the load-from-file context; the assembly stays loaded for the life
        /// of the AppDomain whether or not this object is disposed.
        /// </summary>
        public DefaultAssemblyResolver(string file)
        {
            this.Assembly = System.Reflection.Assembly.LoadFile(file);
        }

        /// <summary>
        /// Nothing to Dispose in this case.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
