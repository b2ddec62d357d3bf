using Newtonsoft.Json;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
}
