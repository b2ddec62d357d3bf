/*
 * Collects a route path for each type until Lock is called, after which any Map call throws.
 */
using SelneTro.Common.Exceptions;
using SelneTro.ExtendedFramework.Collections;
using System;
using System.Collections.Generic;

namespace SelneTro.Common.Communication.REST.Server
{
    public class RouteContainer
    {

        private readonly Dictionary<Type, string> _mappings;

        internal RouteContainer()
        {
            _mappings = new Dictionary<Type, string>();
            Mappings = new ReadOnlyDictionary<Type, string>(_mappings);
            IsLocked = false;
        }

        public ReadOnlyDictionary<Type, string> Mappings { get; private set; }

        public bool IsLocked { get; private set; }

        public void Map<T>(String path)
        {
            Map(typeof(T), path);
        }

        public void Map(Type type, String path)
        {
            if (IsLocked)
            {
                throw new InvalidRouteContainerOperationException("Route container is locked");
            }

            // Normalizes the path, so "Api/Users/" becomes "/api/users". Mapping the same type
            // again overwrites its earlier path.
            _mappings[type] = "/" + path.Trim('/').ToLowerInvariant();
        }

        public void Lock()
        {
            // Locking is one-way; nothing here clears IsLocked.
            IsLocked = true;
        }

    }
}
