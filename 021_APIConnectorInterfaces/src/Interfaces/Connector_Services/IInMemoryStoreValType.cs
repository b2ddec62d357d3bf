/*
 * Holds a struct value in a class instance, changeable through Value.
 */
namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
public class IInMemoryStoreValType<T> where T : struct
{
    public T Value { get; set; }
    public IInMemoryStoreValType(T initialValue)
    {
        Value = initialValue;
    }
}
}
