/*
 * Lists Windows Installer products related to an upgrade GUID as ProductInstallation objects.
 */
using System.Collections.Generic;
using Microsoft.Deployment.WindowsInstaller;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IMsiDataAccess
    {
        IEnumerable<ProductInstallation> GetRelatedProducts(string upgradeGuid);
    }
}
