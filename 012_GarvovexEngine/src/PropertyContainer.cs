using System;
using System.Threading.Tasks;
using Garvovex.Engine.Communication;
using Garvovex.Engine.Communication.IO;

namespace Garvovex.Engine
{
    /// <summary>
    /// An engine object with properties and a layout. The last properties and layout read are kept;
    /// a change notice from the engine drops the layout so that the next read fetches it again.
    /// </summary>
    public abstract class PropertyContainer : QixClassBase, IPropertyContainer
    {
        private AbstractStructure _layout;
        private int _suspended;

        protected PropertyContainer(int handle, string type) : base(handle, type)
        {
        }

        /// <summary>
        /// The parser the subclass uses for GetProperties replies.
        /// </summary>
        internal virtual Func<Response, AbstractStructure> GetPropertiesCallback()
        {
            return response => response.Result<AbstractStructure>("qProp");
        }

        /// <summary>
        /// The parser the subclass uses for GetLayout replies.
        /// </summary>
        internal virtual Func<Response, AbstractStructure> GetLayoutCallback()
        {
            return response => response.Result<AbstractStructure>("qLayout");
        }

        public AbstractStructure Properties { get; set; }

        /// <summary>
        /// False while the layout is suspended; the layout's members are then not to be read.
        /// </summary>
        public bool LayoutMode => _suspended == 0;

        /// <summary>
        /// Reads a GetLayout reply as the given layout type.
        /// </summary>
        protected T OnGetLayoutAsync<T>(Response response) where T : AbstractStructure
        {
            return response.Result<T>("qLayout");
        }

        /// <summary>
        /// Reads a GetProperties reply as the given properties type.
        /// </summary>
        protected T OnGetPropertiesAsync<T>(Response response) where T : AbstractStructure
        {
            return response.Result<T>("qProp");
        }

        /// <summary>
        /// The layout, fetched from the engine when none is held.
        /// </summary>
        public AbstractStructure Layout
        {
            get { return _layout ?? (_layout = GetLayout()); }
        }

        /// <summary>
        /// The cached layout is dropped at once; the Changed event is raised off the connection's
        /// receiving thread, so that its handlers may call the engine.
        /// </summary>
        protected internal override void OnChanged()
        {
            _layout = null;
            if (_suspended == 0)
            {
                Task.Run(() => base.OnChanged());
            }
        }

        public AbstractStructure GetProperties()
        {
            return GarvovexConnection.AwaitResponse(GetPropertiesAsync(), "GetProperties", Session.CancellationToken);
        }

        public Task<AbstractStructure> GetPropertiesAsync()
        {
            return GetPropertiesAsync((AsyncHandle)null);
        }

        public Task<AbstractStructure> GetPropertiesAsync(AsyncHandle asyncHandle)
        {
            var parser = GetPropertiesCallback();
            return Session.SendAsync(new Request(asyncHandle, Handle, "GetProperties", null), response => Properties = parser(response));
        }

        public Task<T> GetPropertiesAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult) where T : AbstractStructure, new()
        {
            return Session.SendAsync(new Request(asyncHandle, Handle, "GetProperties", null), response =>
            {
                var result = onResult(response);
                Properties = result;
                return result;
            });
        }

        public AbstractStructure GetLayout()
        {
            return GarvovexConnection.AwaitResponse(GetLayoutAsync(), "GetLayout", Session.CancellationToken);
        }

        public Task<AbstractStructure> GetLayoutAsync()
        {
            return GetLayoutAsync((AsyncHandle)null);
        }

        public Task<AbstractStructure> GetLayoutAsync(AsyncHandle asyncHandle)
        {
            var parser = GetLayoutCallback();
            return Session.SendAsync(new Request(asyncHandle, Handle, "GetLayout", null), response => _layout = parser(response));
        }

        public Task<T> GetLayoutAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult) where T : AbstractStructure, new()
        {
            return Session.SendAsync(new Request(asyncHandle, Handle, "GetLayout", null), response =>
            {
                var result = onResult(response);
                _layout = result;
                return result;
            });
        }

        /// <summary>
        /// While the returned object lives, change notices are not passed on and the held
        /// properties may be edited; disposing it sends the properties to the engine and passes a
        /// change notice on.
        /// </summary>
        public IDisposable SuspendedLayout
        {
            get
            {
                SuspendLayout();
                return new ResumeScope(this);
            }
        }

        private class ResumeScope : IDisposable
        {
            private PropertyContainer _owner;
            public ResumeScope(PropertyContainer owner) { _owner = owner; }
            public void Dispose()
            {
                _owner?.ResumeLayout();
                _owner = null;
            }
        }

        public void SuspendLayout()
        {
            _suspended++;
        }

        public void ResumeLayout()
        {
            if (_suspended > 0 && --_suspended == 0)
            {
                if (Properties != null)
                {
                    GarvovexConnection.AwaitResponse(Session.SendAsync(new Request(null, Handle, "SetProperties", null, Properties)), "SetProperties", Session.CancellationToken);
                }
                OnChanged();
            }
        }
    }
}
