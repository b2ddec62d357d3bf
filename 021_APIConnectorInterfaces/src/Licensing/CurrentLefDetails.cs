/*
 * Holds the current licence details. Create yields a licensed instance, and the protected
 * constructor and setters stop outside code from building or changing instances, while still
 * letting derived classes set IsLicensed and Lef.
 */
namespace APIConnectorInterfaces.Licensing
{
    public class CurrentLefDetails
    {
        public static CurrentLefDetails Create(string name, string org, string serial, string checksum, string lef)
        {
            return new CurrentLefDetails
            {
                IsLicensed = true,
                Name = name,
                Org = org,
                SerialNumber = serial,
                Checksum = checksum,
                Lef = lef
            };
        }

        /// <summary>
        /// One shared unlicensed instance: Lef is empty while Name, Org, SerialNumber and Checksum
        /// stay null, so callers check IsLicensed before using them.
        /// </summary>
        public static CurrentLefDetails None { get; } = new CurrentLefDetails { IsLicensed = false, Lef = string.Empty};

        public bool IsLicensed { get; protected set; }
        public string Name { get; private set; }
        public string Org { get; private set; }
        public string SerialNumber { get; private set; }
        public string Checksum { get; private set; }
        public string Lef { get; protected set; }

        protected CurrentLefDetails()
        {
        }
    }
}
