using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace SelneTro.ExtendedFramework.Extensions
{
    /// <summary>
    /// Extended Assembly extremely null safe convenience methods for fetching an 
    /// embedded resource contents from an assembly
    /// </summary>
    public static class AssemblyExtensions
    {
        /// <summary>
        /// Returns the contents of an embedded resource as a string.
        /// </summary>
        public static string GetEmbeddedResource(this System.Reflection.Assembly assembly, string name)
        {
            return assembly.GetEmbeddedResource(name, reader => reader.ReadToEnd());
        }

        /// <summary>
        /// Returns the contents of an embedded resource.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = "Not applicable as no ObjectDisposedException is thrown")]
        public static T GetEmbeddedResource<T>(this System.Reflection.Assembly assembly, string name, Func<StreamReader, T> resultSelector)
        {
            // Resources are looked up as "<assembly simple name>.<name>". The name must therefore
            // include any folder path written with dots.
            var fullResourceName = assembly.GetName().Name + "." + name;

            // GetManifestResourceStream returns null for an unknown name. That case is turned into
            // MissingManifestResourceException so it is not passed on.
            using (Stream stream = assembly.GetManifestResourceStream(fullResourceName))
            {
                if (stream == null)
                    throw new MissingManifestResourceException(fullResourceName);

                // Disposing the reader also disposes the stream, so the outer using disposes it a
                // second time.
                using (var reader = new StreamReader(stream))
                {
                    // The selector must finish reading before it returns, because the reader is
                    // closed as soon as this returns.
                    return resultSelector(reader);
                }
            }
        }

        /// <summary>
        /// Gets the build date of the assembly (UTC), based on attribute
        /// Attribute value needs to be deliberately hard-coded and updated after build because because of:
        /// http://www.link-consulting.com/posts/asp-net-returning-wrong-assembly-file-version/
        /// </summary>
        /// <param name="assembly">Assembly to get App Name for</param>
        /// <returns>Build date</returns>
        /// <param name="format">Custom build date format</param>
        public static string GetBuildDate(this System.Reflection.Assembly assembly, string format)
        {
            return assembly.GetBuildDate().ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the build date of the assembly (UTC), based on attribute
        /// Attribute value needs to be deliberately hard-coded and updated after build because because of:
        /// http://www.link-consulting.com/posts/asp-net-returning-wrong-assembly-file-version/
        /// </summary>
        /// <param name="assembly">Assembly to get App Name for</param>
        /// <returns>Build date, or the default date when the attribute is missing</returns>
        public static DateTime GetBuildDate(this System.Reflection.Assembly assembly)
        {
            // If the build-date attribute is missing, this returns DateTime.MinValue instead of
            // throwing.
            return assembly.GetCustomAttribute<Attributes.AssemblyBuildDateAttribute>()?.BuildDate ?? default(DateTime);
        }

        /// <summary>
        /// Gets the full build version, including revision
        /// </summary>
        /// <returns>Full build version, including revision</returns>
        public static string GetBuildVersion(this System.Reflection.Assembly assembly)
        {
            // The version string always has four parts, including the revision.
            return assembly.GetName().Version.ToString();
        }
    }
}
