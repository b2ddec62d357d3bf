using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Tables_and_Data;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace APIConnectorEngine.Dalnebex.WebServer
{
    /// <summary>
    /// Runs one connector request per parameter set at bounded concurrency, buffers every result in
    /// memory, then writes them sequentially through a single writer once all requests are done.
    /// </summary>
    internal static class ParallelRequestManager
    {
        // Keys that will be used to make logging more informative
        private const string msSinceParallelStart = "msSinceParallelStart";
        private const string successfullParallelWriteSubTable = "successfullParallelWriteSubTable";
        private const string successfullParallelWriteFullTable = "successfullParallelWriteFullTable";
        private const string successfullParallelWriteSubTablesOfCurrentTable = "successfullParallelWriteSubTablesOfCurrentTable";

        /// <summary>
        /// Adds the column at the given ordinal if absent and stamps every existing row with the
        /// same value, so rows from different requests stay distinguishable after merging. An empty
        /// table gains the column but no values.
        /// </summary>
        internal static void AddRowKeyIfNotNull(DataTable dt, string colName, int colIndex, string value)
        {
            if (!dt.Columns.Contains(colName))
            {
                dt.Columns.Add(colName).SetOrdinal(colIndex);
            }
            foreach (DataRow row in dt.Rows)
            {
                row[colName] = value;
            }
        }

        internal static void AddRowKeyIfNotNull(List<DataTable> dts, string colName, int colIndex, string value)
        {
            dts.ForEach(dt => AddRowKeyIfNotNull(dt, colName, colIndex, value));
        }

        /// <summary>
        /// This has been written to make an unlimited number of requests in parallel to the provider API 
        /// and to write the data back in as few SQL calls as reasonably possible.
        /// 
        /// The API requests are limited to maxThreads at a given time, with all remaining requests queueing. By doing the 
        /// write of all the request results after ALL the requests have completed, we ensure any write issues are more
        /// clearly spotted and we won't execute as many SQL transactions. We also ensure only one Write is happening from
        /// the connector at any given time, which will help with the 'simplicity' of the code (& hopefully reliability!).
        /// </summary>
        internal static void ProcessRequestsInParallel(
            List<NameValueCollection> vals,
            string tableName,
            ITableWriter current,
            APIConnectorInterfaces.Interfaces.Connector_Interfaces.IAPIConnector apiConnector,
            AdditionalRequestInfo additionalRequestInfo,
            AdditionalInfo info,
            NameValueCollection requestParams,
            APIConnectorInterfaces.Interfaces.Connector_Services.IQwcLogger logger,
            int maxThreads = 30)
        {
            // The scheduler caps how many requests run at once at maxThreads; further tasks queue
            // rather than starting extra threads.
            var factory = new TaskFactory(new LimitedConcurrencyLevelTaskScheduler(maxThreads));
            var tasks = new List<Task>();

            DateTime start = DateTime.Now;

            int taskId = 1;
            string provAndTable = apiConnector.ConnectorId + "." + tableName;
            // Shared across all task lambdas without locking, so when several unsupported-request
            // failures happen together more than one of them may still be logged.
            bool hasLoggedOneUnsupportedRequestException = false;

            foreach (NameValueCollection val in vals)
            {
                var t = factory.StartNew(
                    o =>
                    {
                        var p = o as ParallelTaskParameters;
                        var tmpVals = p.Vals;
                        // rowKey falls back to rowKey1 when rowKey is absent.
                        string rowKey = tmpVals.EXT_FirstMatch(CONSTS.ReservedParameterNames.rowKey, CONSTS.ReservedParameterNames.rowKey1);
                        string rowKey2 = tmpVals.EXT_FirstMatch(CONSTS.ReservedParameterNames.rowKey2);
                        string rowKey3 = tmpVals.EXT_FirstMatch(CONSTS.ReservedParameterNames.rowKey3);

                        try
                        {
                            TableSaver tableSaver = new TableSaver();

                            // Merges the shared request parameters into this task's own collection
                            // before the connector sees it.
                            APIConnectorInterfaces.Helpers.Util.AddAcross(requestParams, tmpVals);

                            //
                            // We can't log progress from parralel requests on QC Progress API - Although we could pass in an interface IProgress that took no
                            // action withing the call to the connector (a sort of NullObject pattern), this could casue data loss if ever more than 
                            // 2000 rows came through from one API request call. 
                            // We could write a onterface that splits the data up as it comes thraough from a provider in a parallel request, and does 
                            // a SQL bulk insertions as it reaches 2000 mark, but this is a bit much to put on connector writer. So, we'll leave 
                            // progress out of parallel requests for now.
                            //
                            RequestPackage rp = new RequestPackage(
                                tableName,
                                eEnvironment.LIVE,
                                false,
                                tmpVals,
                                tableSaver, // this ensures we can kkep the results out to memory and not trigger a Qc write callback
                                new APIConnectorInterfaces.Implementations.DummyProgress(),
                                additionalRequestInfo);
                            apiConnector.OnRequestTable(rp);

                            ParallelTaskResult retVal = new ParallelTaskResult()
                            {
                                DTs = tableSaver.DTs
                            };

                            // Set Row Key values in case we have data from more than one call / row.
                            if (!string.IsNullOrEmpty(rowKey))
                            {
                                // Keys are nested: rowKey2 is only added when rowKey is present,
                                // and rowKey3 only when rowKey2 is, so ordinals 0, 1, 2 always
                                // fill from the left without gaps.
                                AddRowKeyIfNotNull(tableSaver.DTs, CONSTS.ReservedParameterNames.rowKey, 0, rowKey);

                                if (!string.IsNullOrEmpty(rowKey2))
                                {
                                    AddRowKeyIfNotNull(tableSaver.DTs, CONSTS.ReservedParameterNames.rowKey2, 1, rowKey2);

                                    if (!string.IsNullOrEmpty(rowKey3))
                                    {
                                        AddRowKeyIfNotNull(tableSaver.DTs, CONSTS.ReservedParameterNames.rowKey3, 2, rowKey3);
                                    }
                                }
                            }
                            return retVal;
                        }
                        catch (APIConnectorUnsupportedRequestException e)
                        {
                            // In this case the APIConnector can't support the parameter values given, so we 
                            // log and return the exception, expecting another task to return a 
                            // sucessful request.  Note we only log one instance of this exception to avoid
                            // clogging up teh log file with stack traces that are all the same.
                            //
                            if (!hasLoggedOneUnsupportedRequestException)
                            {
                                hasLoggedOneUnsupportedRequestException = true;
                                logger.Error(typeof(ParallelRequestManager), e, "APIConnectorUnsupportedRequestException Error in ProcessRequestsInParallel running task. " + 
                                    "Note only the first instance of this exception will be logged as it is assumed they will now all fail in the same way.", info);
                            }

                            // Failed tasks return a result instead of throwing, so Task.WaitAll
                            // never sees a faulted task and the write loop skips these results by
                            // checking Excp.
                            return new ParallelTaskResult()
                            {
                                Excp = e
                            };
                        }
                        catch (Exception e)
                        {
                            logger.Error(typeof(ParallelRequestManager), e,
                                "Error in ProcessRequestsInParallel running task.", info);

                            return new ParallelTaskResult()
                            {
                                Excp = e
                            };
                        }
                    },
                    new ParallelTaskParameters()
                    {
                        Vals = val, Id = taskId
                    }
                );
                // The id travels inside the task state object; the lambda does not capture the
                // loop counter.
                taskId++;
                tasks.Add(t);
            }

            // All connector calls must finish before any write starts, so writes are never
            // interleaved with running requests.
            Task.WaitAll(tasks.ToArray());

            int successfullParallelWriteSubTable = 0;
            int successfullParallelWriteFullTable = 0;
            int successfullParallelWriteSubTablesOfCurrentTable = 0;
            // One-based index of the task whose results are being written, used only in log
            // details.
            int currentTask = 0;

            // Catch any exception that might occur on write and log it, otherwise we won't see the error
            // and we won't see how much data has got through. Also disposing of the temporary tables is
            // important, otherwise memory leaks will occur.
            //
            foreach (Task<ParallelTaskResult> t in tasks)
            {
                currentTask++;
                // should be safe from race conditions as this is called after .WaitAll() returns on another thread
                try
                {
                    var result = t.Result;
                    if (result == null || result.Excp != null)
                    {
                        continue;
                    }
                    var dts = result.DTs;
                    if (dts == null || dts.Count == 0)
                    {
                        continue;
                    }

                    // Reset per task so the log shows how far the current task got before a write
                    // failed.
                    successfullParallelWriteSubTablesOfCurrentTable = 0;
                    dts.ForEach(dt =>
                    {
                        // Only the very first table written in the whole run is renamed; it names
                        // the provider, the table and the total request count. Later tables keep
                        // the names the connector gave them.
                        if (successfullParallelWriteSubTable == 0)
                        {
                            dt.TableName = provAndTable + " (for " + tasks.Count + " parallel requests)";
                        }
                        try
                        {
                            current.WriteTable(dt);
                        }
                        catch (HttpListenerException exc)
                        {
                            // There is a consistent behaviour where a race condition appears to happen, and
                            // HttpListenerException is thrown even though the same write works in a debugger /
                            // single threaded scenarios. We retry immediately after a short wait.
                            //
                            // N.B. The race exceptions seem to happen when a large volume of tasks are completing at one
                            // time and are all trying to write at the same time with 'current'
                            //
                            info.Add(msSinceParallelStart, (DateTime.Now - start).TotalMilliseconds);
                            info.Add("currentTask", currentTask);
                            info.Add(ParallelRequestManager.successfullParallelWriteSubTable, successfullParallelWriteSubTable);
                            info.Add(ParallelRequestManager.successfullParallelWriteFullTable, successfullParallelWriteFullTable);
                            info.Add(ParallelRequestManager.successfullParallelWriteSubTablesOfCurrentTable, successfullParallelWriteSubTablesOfCurrentTable);
                            logger.Error(typeof(ParallelRequestManager), exc,
                                "HttpListenerException on first attempt to write task " + currentTask + " in ProcessRequestsInParallel for " + provAndTable + ", after WaitAll Completed. Will wait a few ms and try once more.",
                                info);
                            // A single retry after 100 ms; if the second write also throws
                            // HttpListenerException, it reaches the outer handler and stops all
                            // further writes.
                            Thread.Sleep(100);
                            current.WriteTable(dt);
                        }

                        successfullParallelWriteSubTable++;
                        successfullParallelWriteSubTablesOfCurrentTable++;

                    }); 

                    // Counted only once every table of this task has been written.
                    successfullParallelWriteFullTable++;
                }
                catch (HttpListenerException exc)
                {
                    info.Add(msSinceParallelStart, (DateTime.Now - start).TotalMilliseconds);
                    info.Add(ParallelRequestManager.successfullParallelWriteSubTable, successfullParallelWriteSubTable);
                    info.Add(ParallelRequestManager.successfullParallelWriteFullTable, successfullParallelWriteFullTable);
                    info.Add(ParallelRequestManager.successfullParallelWriteSubTablesOfCurrentTable, successfullParallelWriteSubTablesOfCurrentTable);
                    logger.Error(typeof(ParallelRequestManager), exc, 
                        "HttpListenerException in ProcessRequestsInParallel for " + provAndTable + ", after WaitAll Completed. Will not attempt to write out any further task results.",
                        info);
                    // Returning here skips the remaining tasks entirely, unlike the general catch
                    // below, which moves on to the next task. The finally block still disposes the
                    // current task.
                    return;
                }
                // Not fatal in terms of aborting the write out, since the remaining
                // tables may write OK.
                catch (Exception e)
                {
                    info.Add(msSinceParallelStart, (DateTime.Now - start).TotalMilliseconds);
                    info.Add(ParallelRequestManager.successfullParallelWriteSubTable, successfullParallelWriteSubTable);
                    info.Add(ParallelRequestManager.successfullParallelWriteFullTable, successfullParallelWriteFullTable);
                    info.Add(ParallelRequestManager.successfullParallelWriteSubTablesOfCurrentTable, successfullParallelWriteSubTablesOfCurrentTable);
                    logger.Error(typeof(ParallelRequestManager), e,
                        "Exception in ProcessRequestsInParallel for " + provAndTable + ", after WaitAll Completed.",
                        info);
                }
                finally { t.Dispose(); }
            }
        }

        /// <summary>
        /// Exactly one of DTs or Excp is meaningful: success leaves Excp null, failure leaves DTs
        /// as an empty list.
        /// </summary>
        private class ParallelTaskResult
        {
            internal List<DataTable> DTs = new List<DataTable>();         
            internal Exception Excp;
        }

        private class ParallelTaskParameters
        {
            internal NameValueCollection Vals;
            internal int Id;
        }

        /// <summary>
        /// Writer that keeps tables in memory rather than writing them, so a parallel request never
        /// triggers a write while other requests are still running.
        /// </summary>
        private class TableSaver : ITableWriter
        {
            internal readonly List<DataTable> DTs = new List<DataTable>(); 

            public bool WriteTable(DataTable dt, AdditionalWriteTableInfo x = null)
            {
                // Stores a copy, so later changes to the connector's table do not alter the saved
                // result, and vice versa.
                DTs.Add(dt.Copy());
                return true;
            }
        }
    }
}
