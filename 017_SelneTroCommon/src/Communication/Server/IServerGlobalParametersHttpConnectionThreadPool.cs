/*
 * Thread pool parameters for temporary worker threads, all doubles. The creation condition holds
 * five values. Initial lifespan, lifespan-adjustment condition and adjusted lifespan hold one
 * value each.
 */
namespace SelneTro.Common.Communication.Server
{
    public interface IServerGlobalParametersHttpConnectionThreadPool
    {
        IServerGlobalParametersVariables5<double, double, double, double, double> CreateTempWorkerThreadCondition { get; }

        IServerGlobalParametersVariables1<double> InitialTempWorkerThreadLifeSpan { get; }
        IServerGlobalParametersVariables1<double> AdjustTempWorkerThreadLifeSpanCondition { get; }
        IServerGlobalParametersVariables1<double> AdjustedTempWorkerThreadLifeSpan { get; }
    }
}
