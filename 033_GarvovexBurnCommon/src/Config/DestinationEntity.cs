/*
 * Pairs a chosen destination path with a default destination path.
 */
namespace Garvovex.Burn.Common.Config
{
    public class DestinationEntity
    {
        public string Destination { get; set; }
        public string DefaultDestination;
    }
}
