/*
 * Finds assemblies in the executing assembly's directory that carry IoCAutoRegisterAttribute and
 * registers the Autofac modules in them. GetAssemblyFilenames lists the .dll and .exe files there,
 * GetAssemblies loads each one through a temporary AppDomain and keeps the marked ones, and
 * AutoRegisterModules passes that array to RegisterAssemblyModules.
 */
using System;
using System.IO;
using System.Linq;
using Autofac;

namespace SelneTro.Common.Ioc
{
    internal static class InjectionModuleDiscovery
    {
        public static void AutoRegisterModules(ContainerBuilder builder)
        {
            builder.RegisterAssemblyModules(GetAssemblies());
        }
        private static System.Reflection.Assembly[] GetAssemblies()
        {
            // Create a new temporary domain to scope any assemblies we load
            AppDomain domain = AppDomain.CreateDomain("typeResolve");

            System.Reflection.Assembly assembly = null;
            // All three lambdas share the captured assembly variable. The pipeline runs one file
            // at a time through TryLoad, the filter and the final Select, so each step sees the
            // assembly loaded for the current file. ToArray forces the whole pipeline to run
            // before the domain is unloaded.
            System.Reflection.Assembly[] autofacModuleAssemblies = GetAssemblyFilenames()
                .Select(fn => domain.TryLoad(fn, out assembly))
                .Where(success => success && assembly.GetCustomAttributes(typeof(IoCAutoRegisterAttribute), false).Any())
                .Select(f => assembly)
                .ToArray();

            AppDomain.Unload(domain);

            return autofacModuleAssemblies;
        }

        private static System.Collections.Generic.IEnumerable<string> GetAssemblyFilenames()
        {
            string executingAssemblyLocation = (System.Reflection.Assembly.GetExecutingAssembly()).Location;
            // An empty location, or a file with no parent directory, gives an empty list, so no
            // modules are registered.
            if (string.IsNullOrEmpty(executingAssemblyLocation))
            {
                return new string[] {};
            }
            DirectoryInfo root = new FileInfo(executingAssemblyLocation).Directory;
            if (root == null)
            {
                return new string[] { };
            }
            string rootDir = root.FullName;

            // Union also drops any duplicate paths.
            return Directory
                .EnumerateFiles(rootDir, "*.dll")
                .Union(Directory.EnumerateFiles(rootDir, "*.exe"));
        }
    }

    /// <summary>
    /// Opts an assembly into discovery. Assemblies that lack this attribute are skipped even if
    /// they contain modules.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class IoCAutoRegisterAttribute : Attribute
    {
    }
}
