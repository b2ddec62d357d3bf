/*
 * Reports key status; the authenticate URL command refuses to start while IsKeyRequiredButNotSet
 * is true.
 */
namespace Garvovex.Connectors.WebPackage
{
    public interface IKeyState
    {
        void SetAsExplicitlySet();
        bool IsKeyRequiredButNotSet { get; }
    }
}
