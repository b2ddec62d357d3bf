/*
 * Reports whether two users compared equal, as a fetchable result.
 */
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Entities
{
    public class UserCompareResult : IFetchable
    {
        public bool UsersAreEqual { get; set; }
    }
}
