/*
 * Lets callers register an engine address per service and ask whether that engine currently
 * answers.
 */
namespace SelneTro.Communication.Communication.Engine
{
    using System;

    public interface IEngineConnectivity
    {
        void SetUp(SelneTroService usedByService, Uri engineUri, bool dualMode);

        bool Exists(SelneTroService forService);
    }
}
