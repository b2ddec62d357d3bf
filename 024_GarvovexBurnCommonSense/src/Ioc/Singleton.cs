using System;

namespace Garvovex.Burn.Common.Sense.Ioc
{
    /// <summary>
    /// Common Singleton class for common use.
    /// </summary>
    public abstract class Singleton<T> where T : class
    {
        /// <summary>
        /// Type-wide state: each closed generic Singleton&lt;T&gt; has its own lock and instance.
        /// </summary>
        private static readonly object _syncRoot = new Object();
        private static volatile T _instance;

        /// <summary>
        /// Virtual Init/Constructor function. This method will be called at instance construction.
        /// </summary>
        protected abstract void Init();

        /// <summary>
        /// Default constructor of classes inheriting this singleton class. 
        /// Calls the virtual Init()-function for init functionality.
        /// </summary>
        protected Singleton()
        {
            Init();
        }

        /// <summary>
        /// Entry point for accessing the singleton instance.
        /// </summary>
        public static T Instance
        {
            get
            {
                // Double-checked lock: the volatile field makes the unlocked read see a fully
                // built instance.
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        if (_instance == null)
                        {
                            // Activator needs a public parameterless constructor on T.
                            _instance = (T)Activator.CreateInstance(typeof(T));
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Forces a new instance, with a fresh Init, on the next Instance access.
        /// </summary>
        public static void Reset()
        {
            _instance = default(T);
        }
    } 
}
