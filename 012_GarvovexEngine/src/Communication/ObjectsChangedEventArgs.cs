#if (!NET35 || NET35FULL)
using System;
using System.Collections.Generic;

namespace Garvovex.Engine.Communication
{
    public class ObjectsChangedEventArgs : EventArgs
    {
        internal ObjectsChangedEventArgs(IEnumerable<QixClassBase> objects)
        {
            Objects = objects;
        }
        public IEnumerable<QixClassBase> Objects { get; private set; }
    }
}
#endif
