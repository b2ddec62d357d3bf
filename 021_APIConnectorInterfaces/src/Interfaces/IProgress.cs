/*
 * Reports progress as a max, a current value and a message, and exposes cancellation.
 */
using System;

namespace APIConnectorInterfaces.Interfaces
{
    public interface IProgress
    {
        void Set(int max, int current, string msg);

        void Finish();

        bool Cancelled { get; }
    }
}
