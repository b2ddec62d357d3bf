/*
 * Base for the filter resolvers. It keeps the request, and the interface's Execute runs the
 * subclass's Execute and stamps the returned response with the elapsed milliseconds. The Factory
 * delegate builds a resolver from a single request.
 */
using Garvovex.Printing.Sense.Core;

namespace Garvovex.Printing.Sense.Filters
{
    using System.Diagnostics;

    internal abstract class FilterRequestResolver<T> : IFilterRequestResolver<OnlineContentNavigator>
        where T : IFilterRequest
    {
        public delegate FilterRequestResolver<T> Factory(T request);

        protected readonly T Request;

        protected FilterRequestResolver(T request)
        {
            this.Request = request;
        }

        IFilterResponse IFilterRequestResolver<OnlineContentNavigator>.Execute(OnlineContentNavigator contentNavigator)
        {
            return this.ExecuteAndCollect(contentNavigator);
        }

        private FilterResponse ExecuteAndCollect(OnlineContentNavigator contentNavigator)
        {
            var sw = new Stopwatch();
            sw.Start();

            // The subclass must return a non-null response, because its ExecutionTime is set right
            // after; an exception thrown here propagates with no timing recorded.
            var response = this.Execute(contentNavigator);
            response.ExecutionTime = (int)sw.ElapsedMilliseconds;

            return response;
        }

        protected abstract FilterResponse Execute(OnlineContentNavigator contentNavigator);
    }
}
