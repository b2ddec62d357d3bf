/*
 * Five-value form: X1 to X4 come through the inherited chain and X5 is declared here. The
 * attribute silences the generic-parameter count rule.
 */
using System.Diagnostics.CodeAnalysis;

namespace SelneTro.Common.Communication.Server
{
    [SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
    public interface IServerGlobalParametersVariables5<T1, T2, T3, T4, T5>
        : IServerGlobalParametersVariables4<T1, T2, T3, T4>
    {
        T5 X5 { get; set; }
    }
}
