/*
 * Contract for objects exposing a read-only transient flag and a mark method.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine  
{
    public interface ITransient 
    {
        bool IsTransient { get; }

        void MarkAsTransient();
    }
}
