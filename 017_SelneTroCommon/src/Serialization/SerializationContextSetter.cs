/*
 * Adds serialization context flags either to one serializable object or to every element of a
 * sequence of them, and reports whether the argument was either kind.
 */
using System.Collections.Generic;
using System.Linq;

namespace SelneTro.Common.Serialization
{
    public static class SerializationContextSetter
    {
        public static bool SetSerializationContext(this object item, SerializationContextFlags serializationContext)
        {
            var serializableObject = item as ISerializableObject;

            if (serializableObject != null)
            {
                // Flags are OR-ed in, so flags already set on the object are kept.
                serializableObject.SerializationContext |= serializationContext;
                return true;
            }

            var serializableObjects = item as IEnumerable<ISerializableObject>;

            if (serializableObjects != null)
            {
                // An empty sequence still returns true.
                serializableObjects.ToList().ForEach(x => x.SerializationContext |= serializationContext);
                return true;
            }

            // Anything else, including null, is left untouched and gives false.
            return false;
        }
    }
}
