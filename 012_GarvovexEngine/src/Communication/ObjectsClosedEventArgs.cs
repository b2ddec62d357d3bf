/*
 * Event arguments holding a sequence of QixClassBase objects; the internal constructor means only
 * this assembly creates them.
 */
using System;
using System.Collections.Generic;

namespace Garvovex.Engine.Communication
{
    public class ObjectsClosedEventArgs : EventArgs
    {
        /// <summary>
        /// The setter is public, so handlers can replace the sequence.
        /// </summary>
        public IEnumerable<QixClassBase> Objects { get; set; }
        internal ObjectsClosedEventArgs(IEnumerable<QixClassBase> objects)
        {
            Objects = objects;

        }
    }
}
