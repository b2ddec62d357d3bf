/*
 * Exposes the CPU name, core count and RAM size, plus a call that logs them, which by default is
 * tagged UseCase.Undefined and GarvovexService.Undefined.
 */
namespace SelneTro.Common.Monitoring
{
    using SelneTro.Common.Logging;

    public interface IHardwareInfo
    {
        string CpuLongName { get; }

        int Cores { get; }

        ulong RAM { get; }

        void LogHardwareInformation(UseCase useCase = UseCase.Undefined, GarvovexService service = GarvovexService.Undefined);
    }
}
