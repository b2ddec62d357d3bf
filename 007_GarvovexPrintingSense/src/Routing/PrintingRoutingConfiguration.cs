/*
 * Loads the printingRouting section into in-memory lists of targets and resource routes the first
 * time the static Targets and ResourceRoutes classes are used. Route loading reads Targets first,
 * so targets are built before any route links to one. Each route gets an origin from its target
 * reference, a parsed rewrite mode and a split prefix list. A malformed entry aborts loading with
 * an exception. PrintingRouting exposes copies of both lists through one shared instance, while
 * the Add and Remove methods edit the live lists afterwards.
 */
using Garvovex.Printing.Sense.Routing.Configuration;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace Garvovex.Printing.Sense.Routing
{
    public class PrintingRouting
    {
        ///<summary>Get the collection of resource routes.</summary>
        public List<ResourceRoute> ResourceRoutes { get; }

        public List<Target> Targets { get; }

        /// <summary>
        /// Built when PrintingRouting is type-initialized. Its lists are copies taken at that
        /// moment, so routes or targets added or removed later through the static classes do not
        /// appear in them.
        /// </summary>
        private static readonly PrintingRouting Routing = new PrintingRouting();

        private PrintingRouting()
        {
            ResourceRoutes = Garvovex.Printing.Sense.Routing.ResourceRoutes.ResourceRouteList.ToList();
            Targets = Garvovex.Printing.Sense.Routing.Targets.TargetList.ToList();
        }

        public static PrintingRouting Instance()
        {
            return Routing;
        }
    }

    public class ResourceRoute
    {
        ///<summary>Name of the resource route, used to select which resource route to use during a request.</summary>
        public string Name { get; set; }

        ///<summary>One or more prefixes used to identify the local path to a resource.</summary>
        public string[] Prefixes { get; set; }

        ///<summary>Path to the local directory in which to search for resources.</summary>
        public string Path { get; set; }

        ///<summary>optional resource type such as image, css, html, or script.</summary>
        public string ResourceType { get; set; }

        public string DefaultContentType { get; set; }

        public PrintingRoutingRewriteMode RewriteMode { get; set; }

        public PrintingRoutingResourceOrigin ResourceOrigin { get; set; }

        public Target Target { get; set; }

        public bool UseForDesktop { get; set; }
    }

    public static class ResourceRoutes
    {
        /// <summary>
        /// Filled once by the static constructor and edited in place by AddResourceRoute and
        /// RemoveResourceRoute.
        /// </summary>
        private static readonly List<ResourceRoute> _resourceRouteList;

        /// <summary>
        /// Yields lazily from the live list. If routes are added or removed while a caller is still
        /// enumerating, List throws InvalidOperationException.
        /// </summary>
        public static IEnumerable<ResourceRoute> ResourceRouteList
        {
            get
            {
                foreach (var item in _resourceRouteList)
                    yield return item;
            }
        }

        /// <summary>
        /// Any exception thrown here reaches callers as a TypeInitializationException, and later
        /// uses of the class fail the same way.
        /// </summary>
        static ResourceRoutes()
        {
            _resourceRouteList = new List<ResourceRoute>();

            var config = ConfigurationManager.GetSection(PrintingRoutingConfigurationSection.SectionName) as PrintingRoutingConfigurationSection;
            // A missing section leaves the list empty rather than failing.
            if (config != null)
            {
                var targets = Targets.TargetList.ToArray();

                foreach (ResourceRouteElement routeElement in config.ResourceRoutes)
                {
                    // Names are compared with the invariant case-insensitive comparer, so a target
                    // named Render matches a target-ref of render.
                    var target = targets.FirstOrDefault(t => CaseInsensitiveComparer.DefaultInvariant.Compare(t.Name, routeElement.TargetRef) == 0);

                    // A matched target with scheme Grpc gives GrpcTarget. A matched target with
                    // any other scheme stays Unknown and fails below. No match gives FileSystem,
                    // which then needs a non-empty path.
                    var resourceOrigin = PrintingRoutingResourceOrigin.Unknown;
                    if (target != null)
                    {
                        if (target.Scheme == PrintingRoutingTargetScheme.Grpc) resourceOrigin = PrintingRoutingResourceOrigin.GrpcTarget;
                    }
                    else
                    {
                        resourceOrigin = PrintingRoutingResourceOrigin.FileSystem;
                    }

                    if (resourceOrigin == PrintingRoutingResourceOrigin.Unknown)
                    {
                        throw new ConfigurationErrorsException($"could not find a valid resource origin for route with name {routeElement.Name}.");
                    }

                    if (resourceOrigin == PrintingRoutingResourceOrigin.FileSystem && (string.IsNullOrEmpty(routeElement.Path)))
                    {
                        throw new ConfigurationErrorsException($"the target {routeElement.TargetRef} for route with name {routeElement.Name} has an empty path. Either set the path or the target.");
                    }

                    var rewriteMode = PrintingRoutingRewriteMode.EXCLUDE_BEFORE_INCLUDE_MATCH;
                    // An empty value keeps the default EXCLUDE_BEFORE_INCLUDE_MATCH. Otherwise the
                    // text must parse case-insensitively, and a failure throws
                    // InvalidCastException rather than a configuration error.
                    if (!string.IsNullOrEmpty(routeElement.RewriteMode) && !Enum.TryParse<PrintingRoutingRewriteMode>(routeElement.RewriteMode, true, out rewriteMode))
                    {
                        throw new InvalidCastException("Cannot cast string " + routeElement.RewriteMode + " to a valid rewrite mode");
                    }

                    // Prefixes are split on both commas and semicolons and then trimmed, so "/img,
                    // /css;/js" becomes three prefixes. Empty pieces, such as the middle of
                    // "a,,b", are kept as empty strings.
                    var item = new ResourceRoute
                    {
                        Name = routeElement.Name,
                        Path = routeElement.Path,
                        
                        Prefixes = routeElement.Prefixes.Split(',', ';').Select(p => p.Trim()).ToArray(),
                        ResourceType = routeElement.ResourceType,
                        RewriteMode = rewriteMode,
                        ResourceOrigin = resourceOrigin,
                        Target = target,
                        DefaultContentType = routeElement.DefaultContentType,
                        UseForDesktop = routeElement.UseForDesktop
                    };

                    AddResourceRoute(item);
                }
            }
        }

        /// <summary>
        /// Ignores null. Contains uses ResourceRoute's default reference equality, so only the same
        /// instance counts as a duplicate, and an equal-looking copy is still added.
        /// </summary>
        public static void AddResourceRoute(ResourceRoute resourceRoute)
        {
            if (resourceRoute == null)
                return;

            if (!_resourceRouteList.Contains(resourceRoute))
                _resourceRouteList.Add(resourceRoute);
        }

        /// <summary>
        /// Ignores null and routes not in the list; removal matches by reference, as in
        /// AddResourceRoute.
        /// </summary>
        public static void RemoveResourceRoute(ResourceRoute resourceRoute)
        {
            if (resourceRoute == null)
                return;

            if (_resourceRouteList.Contains(resourceRoute))
                _resourceRouteList.Remove(resourceRoute);
        }
    }

    public class Target
    {
        ///<summary>Name of the target, referenced by resource routes.</summary>
        public string Name { get; set; }

        public PrintingRoutingTargetScheme Scheme { get; set; }

        ///<summary>Address used for the target in a resource route entry.</summary>
        public Uri Address { get; set; }

        public bool PortScan { get; set; }
    }

    public static class Targets
    {
        private static readonly List<Target> _targetList;

        public static IEnumerable<Target> TargetList
        {
            get
            {
                foreach (var item in _targetList)
                    yield return item;
            }
        }

        /// <summary>
        /// Runs before routes are linked, because ResourceRoutes reads TargetList first. A bad
        /// entry here therefore also makes route loading fail.
        /// </summary>
        static Targets()
        {
            _targetList = new List<Target>();

            var config = ConfigurationManager.GetSection(PrintingRoutingConfigurationSection.SectionName) as PrintingRoutingConfigurationSection;
            if (config != null)
            {
                foreach (Garvovex.Printing.Sense.Routing.Configuration.TargetElement targetElement in config.Targets)
                {
                    // Scheme text parses case-insensitively. An unknown scheme throws
                    // InvalidCastException and stops loading.
                    if (!Enum.TryParse<PrintingRoutingTargetScheme>(targetElement.Scheme, true, out PrintingRoutingTargetScheme scheme))
                    {
                        throw new InvalidCastException("Cannot cast string " + targetElement.Scheme + " to a valid scheme type");
                    }

                    // Throws UriFormatException for a relative or malformed address.
                    var address = new Uri(targetElement.Address);

                    var item = new Target
                    {
                        Name = targetElement.Name,
                        Scheme = scheme,
                        Address = address,
                        PortScan = targetElement.PortScan
                    };
                    AddTarget(item);
                }
            }
        }

        public static void AddTarget(Target target)
        {
            if (target == null)
                return;

            if (!_targetList.Contains(target))
                _targetList.Add(target);
        }

        public static void RemoveTarget(Target target)
        {
            if (target == null)
                return;

            if (_targetList.Contains(target))
                _targetList.Remove(target);
        }
    }
}
