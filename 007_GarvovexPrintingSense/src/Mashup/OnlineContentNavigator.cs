/*
 * Base navigator for online connections. It borrows a pooled connection lazily, runs filter
 * requests through resolvers built by the filter factory, and applies each request's filter to the
 * engine before passing content resolution to the offline base. Close swaps out the lazy holder
 * and returns the connection to the pool only if one was created. The concrete
 * OnlineContentNavigator closes the generic type over itself, so resolvers receive the derived
 * type.
 */
namespace Garvovex.Printing.Sense
{
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Garvovex.Printing.Sense.Connection;
using Garvovex.Printing.Sense.Contents;
using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Filters;
using Garvovex.Printing.Sense.Mashup;
using Garvovex.Printing.Sense.Repository;
using Garvovex.Printing.Filters;

#endregion

internal abstract class OnlineContentNavigator<TOnlineContentNavigator> : OfflineContentNavigator<TOnlineContentNavigator>
        where TOnlineContentNavigator : OnlineContentNavigator<TOnlineContentNavigator>
{
private readonly ConnectionPool _connectionPool;

private readonly Func<IFilterRequest, IFilterRequestResolver<TOnlineContentNavigator>>
        _filterResolverFactory;

/// <summary>
/// This holder is set to null by Close, which is the state CheckClosed tests for.
/// </summary>
private Lazy<Connection.Connection> _connection;

private readonly object _filterLock = new object();

private FilterSequence _appliedFilter = FilterSequence.Empty;

protected OnlineContentNavigator(
ConnectionPool connectionPool,
OnlineConnectionString connectionString,
Func<IFilterRequest, IFilterRequestResolver<TOnlineContentNavigator>> filterResolverFactory,
Func<IContentRequest, IContentRequestResolver<TOnlineContentNavigator>> contentResolverFactory,
IExportStorage exportStorage,
RenderingManager renderingManager)
: base(connectionString, contentResolverFactory, exportStorage, renderingManager)
{
_connectionPool = connectionPool;
_filterResolverFactory = filterResolverFactory;
ConnectionString = connectionString;

// No connection is taken until Connection is first read, so a navigator that is never used draws
// nothing from the pool.
_connection = new Lazy<Connection.Connection>(() => connectionPool.GetConnection(connectionString));
}

public OnlineConnectionString ConnectionString { get; private set; }

public Connection.Connection Connection
{
get
{
return _connection.Value;
}
}

private void CheckClosed()
{
if (_connection == null)
{
throw new InvalidOperationException();
}
}

protected override void Close()
{
// Because of the exchange, only the first caller of Close gets the holder, and later or concurrent
// calls return without releasing anything.
var connectionLazy = Interlocked.Exchange(ref _connection, null);

if (connectionLazy == null
|| !connectionLazy.IsValueCreated)
{
// nothing to close
return;
}

var connection = connectionLazy.Value;
_connectionPool.ReleaseConnection(ref connection);
}

protected sealed override IFilterResponse Filter(IFilterRequest request)
{
// The cast holds for OnlineContentNavigator, which passes itself as the type argument.
return _filterResolverFactory.Invoke(request)
                                     .Execute((TOnlineContentNavigator)this);
}

/// <summary>
/// The request's filter is applied on the engine before its content is resolved: all selections are cleared, then
/// each field's values are selected. A filter already applied is not applied again; the queue's workers apply filters
/// one at a time.
/// </summary>
protected override IEnumerable<IContentResponse> Process(IEnumerable<IContentRequest> requests)
{
lock (_filterLock)
{
// Where is evaluated lazily against the updated _appliedFilter. For two requests with the same
// filter, the first clears and selects, and the second is skipped.
foreach (var request in requests.Where(r => !r.Filter.Equals(_appliedFilter)))
{
Filter(new ClearAllSelectionsRequest());
foreach (var field in request.Filter.Filters.SelectMany(f => f.Fields))
{
// Values that are doubles stay numeric, and every other value becomes text, so an int 3 is
// selected as "3".
Filter(new ApplyFieldSelectionRequest { Field = new FieldSelection(field.Name, field.Values.Select(v => v.Value is double number ? new FieldValue(number) : new FieldValue(v.Value.ToString())).ToArray()) });
}
_appliedFilter = request.Filter;
}
}
// Content resolution runs after the lock is released and covers every request in the batch.
return base.Process(requests);
}
}

internal class OnlineContentNavigator : OnlineContentNavigator<OnlineContentNavigator>
{
public OnlineContentNavigator(
ConnectionPool connectionPool,
OnlineConnectionString connectionString,
Func<IFilterRequest, IFilterRequestResolver<OnlineContentNavigator>> filterResolverFactory,
Func<IContentRequest, IContentRequestResolver<OnlineContentNavigator>> contentResolverFactory,
IExportStorage exportStorage,
RenderingManager renderingManager)
: base(connectionPool, connectionString, filterResolverFactory, contentResolverFactory, exportStorage, renderingManager)
{
}
}
}
