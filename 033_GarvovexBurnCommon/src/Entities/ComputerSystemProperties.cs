/*
 * Holds a machine's manufacturer and model as strings, with two identifier names kept alongside as
 * constants.
 */
namespace Garvovex.Burn.Common.Entities
{
    public class ComputerSystemProperties
    {
        public const string MACHINE_MANUFACTURER_IDENTIFIER = "Manufacturer";
        public const string MACHINE_MODEL = "Model";

        public string MachineManufacturer { set; get; }
        public string MachineModel { set; get; }
    }
}
