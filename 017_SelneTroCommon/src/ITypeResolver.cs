/*
 * Maps a requested Type to the Type to use in its place; the client factory passes one to every
 * BaseRESTClient.
 */
using System;

namespace SelneTro.Common
{
    public interface ITypeResolver
    {
        Type GetType(Type type);
    }
}
