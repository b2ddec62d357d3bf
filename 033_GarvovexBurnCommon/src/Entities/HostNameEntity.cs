namespace Garvovex.Burn.Common.Entities
{
    /// <summary>
    /// A host name of this machine; IsReadFromHostFile marks the one a host file set before.
    /// </summary>
    public class HostNameEntity
    {
        public string HostName { get; set; }
        public bool IsReadFromHostFile { get; set; }
    }
}
