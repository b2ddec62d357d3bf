/*
 * Deprecated AbstractStructure subclass adding only the IDynamicStructure interface.
 */
using Newtonsoft.Json;
using System;

namespace Garvovex.Engine
{
    [Obsolete("Use AbstractStructure")]
    public class DynamicStructure : AbstractStructure, IDynamicStructure
    {
    }
}
