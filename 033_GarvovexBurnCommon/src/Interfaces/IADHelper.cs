/*
 * Contract for reading the local Administrators group and its members, with a separate prefetch
 * call.
 */
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IADHelper
    {
        void PreFetchAdministratorsGroup();
        GroupPrincipal GetLocalAdministratorsGroup();
        List<Principal> GetLocalAdministratorGroupMembers();
    }
}
