/*
 * Loads an assembly from a file or gets the calling assembly, returning wrappers that list the
 * assembly's types and report its name-version and informational version strings.
 */
namespace SelneTro.Common.Wrappers
{
    using System;

    public interface IAssemblyFactory
    {
        IAssemblyWrapper LoadFrom(string fromFile);

        IAssemblyWrapper GetCallingAssembly();
    }

    public interface IAssemblyWrapper
    {
        Type[] GetTypes();

        string GetNameVersion();

        string GetInformationalVersion();
    }
}
