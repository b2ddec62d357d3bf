namespace SelneTro.Common.Wrappers
{
    using System.Reflection;
    using SelneTro.ExtendedFramework.Extensions;

    public class AssemblyFactory : IAssemblyFactory
    {
        public IAssemblyWrapper LoadFrom(string fromFile) => new AssemblyWrapper(Assembly.LoadFrom(fromFile));

        /// <summary>The assembly of the code that calls it.</summary>
        public IAssemblyWrapper GetCallingAssembly() => new AssemblyWrapper(Assembly.GetCallingAssembly());
    }

    public class AssemblyWrapper : IAssemblyWrapper
    {
        private readonly Assembly _assembly;

        public AssemblyWrapper(Assembly assembly)
        {
            _assembly = assembly;
        }

        public System.Type[] GetTypes() => _assembly.GetTypes();

        public string GetNameVersion() => _assembly.GetName().Version.ToString();

        /// <summary>
        /// Null when the assembly has no informational version attribute.
        /// </summary>
        public string GetInformationalVersion() => _assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
    }
}
