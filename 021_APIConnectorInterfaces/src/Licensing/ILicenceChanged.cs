/*
 * Exposes a LicenceChanged event for code that reacts to licence changes.
 */
using System;

namespace APIConnectorInterfaces.Licensing
{
    public interface ILicenceChanged
    {
        event EventHandler LicenceChanged;
    }
}
