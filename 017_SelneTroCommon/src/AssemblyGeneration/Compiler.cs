/*
 * Compiles C# source strings into an in-memory assembly with the CodeDom C# provider, with
 * CompilerVersion set to v4.0. The params-only overload references just the assembly that defines
 * System.Uri. The main overload takes any reference list, compiles every source string into one
 * assembly, and throws CompilerSyntaxErrorException if any error is reported. The provider is
 * disposed in a finally block on both success and failure.
 */
using SelneTro.Common.Exceptions;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using SelneTro.ExtendedFramework.Extensions;

namespace SelneTro.Common.AssemblyGeneration
{
    public static class Compiler
    {
        /// <summary>
        /// Each property finds the assembly that defines a well-known type, so callers can pass it
        /// as a reference without knowing its path.
        /// </summary>
        public static Assembly SystemAssembly => Assembly.GetAssembly(typeof(Uri));
        public static Assembly SystemXmlAssembly => Assembly.GetAssembly(typeof(System.Xml.XmlNode));
        public static Assembly SystemDataAssembly => Assembly.GetAssembly(typeof(System.Data.DataTable));
        public static Assembly SystemCoreAssembly => Assembly.GetAssembly(typeof(System.Linq.Enumerable));

        public static Assembly GenerateAssembly(params string[] cSharpCode) =>
            GenerateAssembly(new[] {SystemAssembly}, cSharpCode);

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public static Assembly GenerateAssembly(IEnumerable<Assembly> referencedAssemblies,
            params string[] cSharpCode)
        {
            var compilerParameters = new CompilerParameters
                {GenerateExecutable = false, GenerateInMemory = true, IncludeDebugInformation = false};
            // The compiler is given file paths, so each referenced assembly is reduced to its
            // Location.
            compilerParameters.ReferencedAssemblies.AddRange(referencedAssemblies.Select(x => x.Location).ToArray());

            // Declared outside the try so the finally block can dispose it; the null check covers
            // a throw inside the provider's constructor.
            CodeDomProvider codeDomProvider = null;

            try
            {
                codeDomProvider = new Microsoft.CSharp.CSharpCodeProvider(new Dictionary<string, string>
                    {{"CompilerVersion", "v4.0"}});
                var compilerResults = codeDomProvider.CompileAssemblyFromSource(compilerParameters, cSharpCode);

                if (compilerResults.Errors.HasErrors)
                {
                    // The lambda captures this counter and numbers sources from zero, so two
                    // sources appear as "Source #0:" and "Source #1:" after the list of errors.
                    var sourceIndex = 0;
                    throw new CompilerSyntaxErrorException("Syntax Error:" + Environment.NewLine +
                                                           compilerResults.Errors.Cast<CompilerError>()
                                                               .Aggregate(string.Empty,
                                                                   (x, y) => x + Environment.NewLine + y) +
                                                           Environment.NewLine + Environment.NewLine +
                                                           cSharpCode.Aggregate(string.Empty,
                                                               (x, y) => x + "Source #" +
                                                                         (sourceIndex++).AsInvariant() + ":" +
                                                                         Environment.NewLine +
                                                                         Environment.NewLine + y +
                                                                         Environment.NewLine));
                }

                return compilerResults.CompiledAssembly;
            }
            finally
            {
                codeDomProvider?.Dispose();
            }
        }
    }
}
