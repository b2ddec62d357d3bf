/*
 * Runs a function against a DotNetStore picked by location, name and OpenFlags, and returns the
 * TResult that the function produces.
 */
namespace SelneTro.Communication.Security.Certificates
{
    using System;
    using System.Security.Cryptography.X509Certificates;

    public interface IDotNetStoreWorkScope
    {
        TResult DoWork<TResult>(StoreLocation location, StoreName name, OpenFlags flags, Func<DotNetStore, TResult> func);
    }
}
