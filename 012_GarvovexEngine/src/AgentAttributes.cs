using Autofac;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Communication;
using Garvovex.Engine.Internal;


namespace Garvovex.Engine
{
}
