/*
 * Declares a contract that turns an online content navigator into a filter response.
 */
using Garvovex.Printing.Sense.Logging;
using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Repository;

namespace Garvovex.Printing.Sense.Filters
{
  /// <summary>
  /// The contravariant parameter lets a resolver for one navigator type serve derived navigator
  /// types.
  /// </summary>
  internal interface IFilterRequestResolver<in TOnlineContentNavigator>
    where TOnlineContentNavigator : OnlineContentNavigator<TOnlineContentNavigator>
  {
    IFilterResponse Execute(TOnlineContentNavigator contentNavigator);
  }
}
