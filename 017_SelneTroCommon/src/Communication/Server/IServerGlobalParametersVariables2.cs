/*
 * Adds a second settable value, X2, with its own type, to the one-value form.
 */
using System.Diagnostics.CodeAnalysis;

namespace SelneTro.Common.Communication.Server
{
    public interface IServerGlobalParametersVariables2<T1, T2>
        : IServerGlobalParametersVariables1<T1>
    {
        T2 X2 { get; set; }
    }
}
