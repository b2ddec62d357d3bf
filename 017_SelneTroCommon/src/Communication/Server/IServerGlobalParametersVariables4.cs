/*
 * Adds a fourth settable value, X4. The attribute silences the analyzer rule against many generic
 * type parameters.
 */
using System.Diagnostics.CodeAnalysis;

namespace SelneTro.Common.Communication.Server
{
    [SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
    public interface IServerGlobalParametersVariables4<T1, T2, T3, T4>
        : IServerGlobalParametersVariables3<T1, T2, T3>
    {
        T4 X4 { get; set; }
    }
}
