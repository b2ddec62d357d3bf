using System;

namespace Garvovex.Engine
{
    /// <summary>
    /// Raises Changed when the engine reports that the object behind it has changed.
    /// </summary>
    public interface IChangeNotifier
    {
        event EventHandler Changed;
    }
}
