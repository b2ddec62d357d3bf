/*
 * Keeps registered actions and an Enabled flag that can be read and set.
 */
namespace SelneTro.Common.Triggers
{
    using System;

    public interface ITrigger
    {
        void RegisterAction(Action action);

        void UnregisterAction(Action action);

        bool Enabled { get; set; }
    }
}
