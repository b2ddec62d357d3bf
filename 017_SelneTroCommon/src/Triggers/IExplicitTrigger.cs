/*
 * A trigger that can also be fired on demand, with Trig returning a bool.
 */
namespace SelneTro.Common.Triggers
{
    public interface IExplicitTrigger : ITrigger
    {
        bool Trig();
    }
}
