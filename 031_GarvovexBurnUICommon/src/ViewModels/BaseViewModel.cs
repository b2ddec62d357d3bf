/*
 * Gives view models a property store keyed by property name that raises PropertyChanged only when
 * a stored value actually changes. Derived properties pass a lambda such as () => Title to Get and
 * Set, which read the member name from the expression and use it as the key. The constructor takes
 * the logger and resource handler from the supplied flow tools, and InitializeViewModel keeps the
 * configuration that subclasses read later.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Interfaces;
namespace Garvovex.Burn.UI.Common.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Set by InitializeViewModel and cleared on disposal; null until the first of these runs.
        /// </summary>
        protected IUiConfig _configuration;

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region INotifyPropertyChanged
        protected T Get<T>(Expression<Func<T>> expression)
        {
            // A name that was never set yields default(T), for example null for strings and false
            // for bool.
            return Get(PropertyName(expression), default(T));
        }

        /// <summary>
        /// Backing store for every property routed through Get and Set, keyed by member name.
        /// </summary>
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        private T Get<T>(string name, T defaultValue = default(T))
        {
            if (_values.ContainsKey(name))
            {
                return (T)_values[name];
            }
            else
                return defaultValue;
        }

        private static string PropertyName<T>(Expression<Func<T>> expression)
        {
            var propertyExpression = expression.Body as MemberExpression;
            // Only a direct member access works; a lambda such as () => a + b has another body
            // type and is rejected here.
            if (propertyExpression == null)
                throw new ArgumentException("expression must be a property expression");

            return propertyExpression.Member.Name;
        }

        #endregion

        #region INotifyPropertyChanged
        protected void Set<T>(Expression<Func<T>> expression, T value)
        {
            Set(PropertyName(expression), value);
        }

        public void Set<T>(string name, T value)
        {
            // The first Set for a name always adds and notifies, even with a default value; later
            // calls notify only on change, so setting Title to "A" twice raises one event.
            if (_values.ContainsKey(name))
            {
                if (_values[name] == null && value == null)
                    return;

                if (_values[name] != null && _values[name].Equals(value))
                    return;

                _values[name] = value;
            }
            else
            {
                _values.Add(name, value);
            }

            NotifyPropertyChanged(name);
        }

        public IResourceHandler ResourceHandler
        {
            get { return Get(() => ResourceHandler); }
            set { Set(() => ResourceHandler, value); }
        }

        protected IFlowTools FlowTools { get; private set; }

        public IBurnLogger Logger { get; private set; }
        #endregion

        protected BaseViewModel(IFlowTools flowTools)
        {
            FlowTools = flowTools;
            // Dereferences flowTools, so a null argument throws here.
            Logger = flowTools.BurnLogger;
            ResourceHandler = flowTools.ResourceHandler;
        }

        public virtual void InitializeViewModel(IUiConfig configuration)
        {
            _configuration = configuration;    
        }

        public void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #region IDisposable
        ~BaseViewModel()
        {
            Dispose(false);
        }

        /// <summary>
        ///     Dispose resources (implement IDisposable interface)
        /// </summary>
        public  void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     Clean up used UI resources
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _configuration = null;
            }
        }
        #endregion
    }
}
