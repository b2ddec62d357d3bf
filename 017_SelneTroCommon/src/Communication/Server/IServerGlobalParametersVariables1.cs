/*
 * Holds one settable parameter value of type T, named X1.
 */
namespace SelneTro.Common.Communication.Server
{
    public interface IServerGlobalParametersVariables1<T>
    {
        T X1 { get; set; }
    }
}
