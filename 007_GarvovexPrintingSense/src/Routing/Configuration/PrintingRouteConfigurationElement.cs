/*
 * Declares the printingRouting configuration section with two collections keyed by the name
 * attribute: resourceRoutes, whose add elements describe routes, and targets, whose add elements
 * describe named endpoints. The values stay raw strings here. The routing loaders parse schemes,
 * rewrite modes and prefix lists, and link each route to a target through its target-ref.
 */
using System.Configuration;

namespace Garvovex.Printing.Sense.Routing.Configuration
{
    public class PrintingRoutingConfigurationSection : ConfigurationSection
    {
        /// <summary>
        /// The routing loaders pass this name to ConfigurationManager.GetSection, so renaming it
        /// changes the XML element they look for.
        /// </summary>
        public const string SectionName = "printingRouting";
        private const string RouteCollectionName = "resourceRoutes";
        private const string TargetCollectionName = "targets";

        [ConfigurationProperty(RouteCollectionName)]
        [ConfigurationCollection(typeof(ResourceRouteCollection), AddItemName = "add")]
        public ResourceRouteCollection ResourceRoutes => (ResourceRouteCollection)this[RouteCollectionName];

        [ConfigurationProperty(TargetCollectionName)]
        [ConfigurationCollection(typeof(TargetCollection), AddItemName = "add")]
        public TargetCollection Targets => (TargetCollection)this[TargetCollectionName];
    }

    /// <summary>
    /// Collection behind resourceRoutes; each add element becomes a ResourceRouteElement keyed by
    /// its name.
    /// </summary>
    public class ResourceRouteCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new ResourceRouteElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ResourceRouteElement) element).Name;
        }
    }

    public class ResourceRouteElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        /// <summary>
        /// A single string holding one or more prefixes, which the loader splits on commas and
        /// semicolons.
        /// </summary>
        [ConfigurationProperty("prefixes", IsRequired = true)]
        public string Prefixes
        {
            get { return (string)this["prefixes"]; }
            set { this["prefixes"] = value; }
        }

        /// <summary>
        /// Defaults to an empty string. A route whose target-ref matches no target must set it, or
        /// loading fails.
        /// </summary>
        [ConfigurationProperty("path", IsRequired = false, DefaultValue = "")]
        public string Path
        {
            get { return (string)this["path"]; }
            set { this["path"] = value; }
        }

        [ConfigurationProperty("resourceType", IsRequired = false)]
        public string ResourceType
        {
            get { return (string)this["resourceType"]; }
            set { this["resourceType"] = value; }
        }

        /// <summary>
        /// Optional name of a targets entry, matched case-insensitively. When it matches no target,
        /// the route is treated as a file-system route.
        /// </summary>
        [ConfigurationProperty("target-ref", IsRequired = false)]
        public string TargetRef
        {
            get { return (string)this["target-ref"]; }
            set { this["target-ref"] = value; }
        }

        /// <summary>
        /// Parsed case-insensitively into the rewrite mode enum. If it is left empty, the loader
        /// applies its default mode.
        /// </summary>
        [ConfigurationProperty("rewriteMode", IsRequired = false)]
        public string RewriteMode
        {
            get { return (string)this["rewriteMode"]; }
            set { this["rewriteMode"] = value; }
        }

        [ConfigurationProperty("defaultContentType", IsRequired = false)]
        public string DefaultContentType
        {
            get { return (string)this["defaultContentType"]; }
            set { this["defaultContentType"] = value; }
        }

        [ConfigurationProperty("useForDesktop", IsRequired = false, DefaultValue = false)]
        public bool UseForDesktop
        {
            get { return (bool)this["useForDesktop"]; }
            set { this["useForDesktop"] = value; }
        }
    }

    /// <summary>
    /// Collection behind targets; each add element becomes a TargetElement keyed by its name, which
    /// routes reference through target-ref.
    /// </summary>
    public class TargetCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new TargetElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((TargetElement)element).Name;
        }
    }

    public class TargetElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        /// <summary>
        /// The Targets loader parses this case-insensitively into the target scheme enum. Only a
        /// Grpc scheme gives a route a usable origin.
        /// </summary>
        [ConfigurationProperty("scheme", IsRequired = true)]
        public string Scheme
        {
            get { return (string)this["scheme"]; }
            set { this["scheme"] = value; }
        }

        /// <summary>
        /// Must be an absolute URI string, since the loader passes it to the Uri constructor.
        /// </summary>
        [ConfigurationProperty("address", IsRequired = true)]
        public string Address
        {
            get { return (string)this["address"]; }
            set { this["address"] = value; }
        }

        [ConfigurationProperty("portScan", IsRequired = false, DefaultValue = false)]
        public bool PortScan
        {
            get { return (bool)this["portScan"]; }
            set { this["portScan"] = value; }
        }
    }
}
