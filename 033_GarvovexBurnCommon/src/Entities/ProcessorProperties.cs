/*
 * Holds processor name, clock speed, core count and logical and physical processor counts as
 * strings. Identifier constants exist for the first four; PhysicalProcessors has none.
 */
namespace Garvovex.Burn.Common.Entities
{
    public class ProcessorProperties
    {
        public const string PROCESSOR_NAME_IDENTIFIER = "Name";
        public const string PROCESSOR_CLOCK_SPEED_IDENTIFIER = "MaxClockSpeed";
        public const string PROCESSOR_CORES_IDENTIFIER = "NumberOfCores";
        public const string LOGICAL_PROCESSORS_IDENTIFIER = "NumberOfLogicalProcessors";

        public string ProcessorName { set; get; }
        public string ProcessorClockSpeed { set; get; }
        public string ProcessorCores { set; get; }
        public string LogicalProcessors { set; get; }
        public string PhysicalProcessors { set; get; }
    }
}
