/*
 * Exposes a settable ResultEnum outcome.
 */
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IResult
    {
        ResultEnum Result { get; set; }
    }
}
