/*
 * Adds a third settable value, X3. The attribute silences the analyzer rule against many generic
 * type parameters.
 */
using System.Diagnostics.CodeAnalysis;

namespace SelneTro.Common.Communication.Server
{
    [SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
    public interface IServerGlobalParametersVariables3<T1, T2, T3>
        : IServerGlobalParametersVariables2<T1, T2>
    {
        T3 X3 { get; set; }
    }
}
