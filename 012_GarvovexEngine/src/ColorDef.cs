using Newtonsoft.Json;
using Garvovex.Engine.Internal;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
}
