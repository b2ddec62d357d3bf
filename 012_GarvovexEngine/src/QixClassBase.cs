using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Garvovex.Engine.Communication;

namespace Garvovex.Engine
{
    /// <summary>
    /// Base of every engine object proxy: the engine handle, its type, the connection it was
    /// opened on and the change and close notices the engine pushes for it.
    /// </summary>
    public abstract class QixClassBase : IQixClassBase
    {
        private static readonly ConcurrentDictionary<string, Func<int, QixClassBase>> Factories = new ConcurrentDictionary<string, Func<int, QixClassBase>>();
        private static readonly ConcurrentDictionary<string, Type> Types = new ConcurrentDictionary<string, Type>();
        private static readonly ConcurrentDictionary<string, Type> SubTypes = new ConcurrentDictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private static readonly ConcurrentDictionary<Assembly, bool> Registered = new ConcurrentDictionary<Assembly, bool>();

        /// <summary>
        /// Ties an engine type name to a class, so that objects of that type returned by the engine
        /// are built as that class. Without a factory the class's (int handle) constructor is used.
        /// </summary>
        public static void RegisterQixType<T>(string qixType, Func<int, T> factory) where T : QixClassBase
        {
            RegisterQixTypeInternal(qixType, factory);
        }

        internal static void RegisterQixTypeInternal<T>(string qixType, Func<int, T> factory = null) where T : QixClassBase
        {
            Types[qixType] = typeof(T);
            Factories[qixType] = factory != null ? (Func<int, QixClassBase>)(h => factory(h)) : (h => (QixClassBase)Activator.CreateInstance(typeof(T), h));
        }

        /// <summary>
        /// Ties a generic object's own type (its qInfo.qType, e.g. "barchart"; the engine gives it
        /// as qGenericType) to a class, so that such objects are built as that class.
        /// </summary>
        public static void RegisterQixSubType<T>(string subType) where T : QixClassBase
        {
            RegisterQixSubTypeInternal<T>(subType);
        }

        protected internal static void RegisterQixSubTypeInternal<T>(string subType) where T : QixClassBase
        {
            SubTypes[subType] = typeof(T);
        }

        /// <summary>
        /// The classes register themselves in their static constructors; those of every loaded
        /// assembly that builds on this one are run once, so that an object's class is known before
        /// any code has touched it.
        /// </summary>
        private static void RegisterLoadedTypes()
        {
            var engine = typeof(QixClassBase).Assembly;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!Registered.TryAdd(assembly, true) || assembly != engine && assembly.GetReferencedAssemblies().All(a => a.Name != engine.GetName().Name)) continue;
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (var type in types.Where(t => typeof(QixClassBase).IsAssignableFrom(t) && !t.ContainsGenericParameters))
                {
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                }
            }
        }

        /// <summary>
        /// Builds the proxy for an engine object: the registered class of its generic type, else of
        /// its type, when that fits the requested type, else the requested type itself.
        /// </summary>
        internal static QixClassBase Create(Type requested, string qixType, int handle, string genericType = null)
        {
            // Runs the static constructor, which registers the requested type.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(requested.TypeHandle);
            Type registered;
            Func<int, QixClassBase> factory;
            if (genericType != null)
            {
                RegisterLoadedTypes();
                if (SubTypes.TryGetValue(genericType, out registered) && requested.IsAssignableFrom(registered))
                {
                    return (QixClassBase)Activator.CreateInstance(registered, handle);
                }
            }
            if (qixType != null && Types.TryGetValue(qixType, out registered) && requested.IsAssignableFrom(registered) && Factories.TryGetValue(qixType, out factory))
            {
                return factory(handle);
            }
            return (QixClassBase)Activator.CreateInstance(requested, handle);
        }

        protected QixClassBase(int handle, string type)
        {
            Handle = handle;
            Type = type;
        }

        [JsonProperty(PropertyName = "qHandle")]
        public int Handle { get; }

        [JsonProperty(PropertyName = "qType")]
        public string Type { get; }

        [JsonIgnore]
        public string Id { get; internal set; }

        /// <summary>
        /// The connection this object was opened on; every request of the object goes through it.
        /// </summary>
        [JsonIgnore]
        public GarvovexConnection Session { get; internal set; }

        [JsonIgnore]
        public bool ConsiderDirty { get; set; }

        [JsonIgnore]
        public IDisposable ConsideredDirty
        {
            get
            {
                ConsiderDirty = true;
                return new DirtyScope(this);
            }
        }

        private class DirtyScope : IDisposable
        {
            private readonly QixClassBase _owner;
            public DirtyScope(QixClassBase owner) { _owner = owner; }
            public void Dispose() { _owner.ConsiderDirty = false; }
        }

        /// <summary>
        /// True once the engine has closed the object or it has been disposed.
        /// </summary>
        [JsonIgnore]
        public bool IsClosed { get; private set; }

        public event EventHandler Closed;
        public event EventHandler Changed;
        /// <summary>
        /// Raised when the object is disposed, before its connection lets go of it.
        /// </summary>
        public event EventHandler Disposing;

        protected internal virtual void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected internal virtual void OnClosed()
        {
            IsClosed = true;
            Closed?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Disposing?.Invoke(this, EventArgs.Empty);
                Session?.Forget(this);
            }
        }
    }
}
