/*
 * Looks up the local machine's built-in Administrators group and its members on a background task,
 * caches both, and lets callers block until that lookup ends. PreFetchAdministratorsGroup starts
 * the work, and either getter starts it on first use if nobody has. The getters then wait on a
 * manual-reset event that the task sets whether the lookup worked or not, so a failed lookup gives
 * null results rather than a hang.
 */
using System.Collections.Generic;
using System.Linq;
using System.DirectoryServices.AccountManagement;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Helpers
{
    public class ADHelper : IADHelper
    {
        /// <summary>
        /// Set once by the task and never reset, so after the first lookup has ended every later
        /// wait returns at once.
        /// </summary>
        private ManualResetEvent _adFetchResetEvent;
        private GroupPrincipal _adminGroup;
        private List<Principal> _adminGroupMembers;
        private bool _hasFetched;
        
        public ADHelper()
        {
            _adFetchResetEvent = new ManualResetEvent(false);
        }

        public void PreFetchAdministratorsGroup()
        {
            var taskFactory = new TaskFactory();            
            taskFactory.StartNew(() =>
            {
                try
                {
                    // A machine context searches the local account store. The group is found by
                    // its well-known SID rather than by name, so the group's display name on this
                    // machine does not matter.
                    var adAccess = new PrincipalContext(ContextType.Machine);
                    var builtinAdminGroupSID = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                    _adminGroup = GroupPrincipal.FindByIdentity(adAccess, IdentityType.Sid, builtinAdminGroupSID.ToString());
                    if (_adminGroup != null)
                    {
                        // A recursive member search, so users who belong only through nested
                        // groups are listed too.
                        _adminGroupMembers = _adminGroup.GetMembers(true).ToList();
                    }
                }
                catch{
                    _adminGroup = null;
                    _adminGroupMembers = null;
                }
                finally
                {
                    _adFetchResetEvent.Set();
                }
            });
            // Set as soon as the task is queued, not when it finishes. The getters rely on the
            // event, not this flag, to know the data is ready.
            _hasFetched = true;
        }

        public GroupPrincipal GetLocalAdministratorsGroup()
        {
            if (!_hasFetched)
            {
                PreFetchAdministratorsGroup();
            }
            _adFetchResetEvent.WaitOne();
            return _adminGroup;
        }

        public List<Principal> GetLocalAdministratorGroupMembers()
        {
            if (!_hasFetched)
            {
                PreFetchAdministratorsGroup();
            }
            _adFetchResetEvent.WaitOne();
            return _adminGroupMembers;
        }
    }
}
