/*
 * Gives the UI a connector's links: an RSS feed URL as a string, and docs, change log, status
 * page, demos, terms and revoke-access pages as UsefulLink sequences.
 */
using System.Collections.Generic;

namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    public interface IUsefulLinksForUI
    {
        string GetRSSFeedForAPI();

        IEnumerable<UsefulLink> GetAPIDocs();

        IEnumerable<UsefulLink> GetAPIChangeLog();

        IEnumerable<UsefulLink> GetAPIStatusPage();

        IEnumerable<UsefulLink> GetDemoApps();

        IEnumerable<UsefulLink> GetAPITermsOfUse();

        IEnumerable<UsefulLink> GetRevokeAccessUrlList();
    }
}
