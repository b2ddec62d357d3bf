/*
 * Exposes the engine API version as the "engine" entry of Dependencies.GetDependencies(), read on
 * each access.
 */
using SelneTro.JsonRpc;
using System;

namespace Garvovex.Engine
{
    public class EngineApiVersion
    {
        public static String Version 
        { 
            get
            {
                return Dependencies.GetDependencies()["engine"];
            }
        }
    }
}
