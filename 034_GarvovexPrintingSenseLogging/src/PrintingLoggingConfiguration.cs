/*
 * Supplies the printing service's logging settings: a configuration path from the printing service
 * folder, a new base LogDataFacilityMapping for extra columns, and a single size limit of 51200
 * paired with the PrintingService facility.
 */
using System;
using SelneTro.Common.Communication;
using SelneTro.Common.Logging;
using SelneTro.IO;
using SelneTro.Logging;

namespace Garvovex.Printing.Sense.Logging
{
    internal class PrintingLoggingConfiguration : DefaultLoggingConfiguration
    {
        public PrintingLoggingConfiguration(ISystemFolderInformation systemFolderInformation)
        {
            LogConfigurationFilePath = systemFolderInformation.GetPrintingServiceFolder();
            AdditionalColumnsLogDataMapping = new LogDataFacilityMapping();
            MaxFileSizes = new[]
            {
                Tuple.Create(Facility.PrintingService, 51200L)
            };
        }
    }
}
