/*
 * Registers a single-instance Windows performance counter category for a subclass's counters and
 * lazily provides a logger. CategoryAndCountersSetup first gathers creation data only for counters
 * the category lacks. If any are missing, it deletes the category and gathers again, so the
 * category is created anew with every counter. If nothing is missing, the existing category is
 * left as is.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SelneTro.Logging;

namespace SelneTro.Common.Monitoring
{
    public abstract class AbstractPerformanceCounterPool
    {
        private readonly Func<IQSLogManager> _logManagerProvider;
        /// <summary>
        /// Volatile so that the unlocked first check in Log sees a logger fully assigned by another
        /// thread.
        /// </summary>
        private volatile IQSLog _log;

        protected AbstractPerformanceCounterPool(Func<IQSLogManager> logManagerProvider)
        {
            _logManagerProvider = logManagerProvider;
        }

        protected IQSLog Log
        {
            get
            {
                if (_log != null) return _log;
                // Locks on the provider delegate so that GetLogger runs once. The second null
                // check catches a logger set while this thread waited.
                lock (_logManagerProvider)
                {
                    if (_log != null) return _log;
                    return _log = _logManagerProvider().GetLogger(Facility.ExternalAssemblies, GetType());
                }
            }
        }

        protected void CategoryAndCountersSetup(string categoryName, string categoryHelp, List<IPerformanceCounter> counters)
        {
            var counterDataCollection = CreateCounterDataCollection(categoryName, counters);

            // Example: counters A and B, category holding only A. The first pass yields B, the
            // category is deleted, and the second pass yields A and B, because nothing exists any
            // more.
            if (counterDataCollection.Count > 0)
            {
                DeleteCategory(categoryName);
                counterDataCollection.Clear();
                counterDataCollection = CreateCounterDataCollection(categoryName, counters);
            }

            // With an empty counter list and no category, a category with no counters is created.
            if (!CategoryExists(categoryName))
            {
                CreateCategory(categoryName, categoryHelp, ref counterDataCollection);
            }
        }

        protected void DeleteCategory(string categoryName)
        {
            if (CategoryExists(categoryName))
            {
                PerformanceCounterCategory.Delete(categoryName);
            }
        }

        private void CreateCategory(string categoryName, string categoryHelp, ref CounterCreationDataCollection counterDataCollection)
        {
            PerformanceCounterCategory.Create(
                categoryName,
                categoryHelp,
                PerformanceCounterCategoryType.SingleInstance,
                counterDataCollection);
        }

        private bool CounterExists(string categoryName, string name)
        {
            return (CategoryExists(categoryName)) && (PerformanceCounterCategory.CounterExists(name, categoryName));
        }

        private bool CategoryExists(string categoryName)
        {
            return PerformanceCounterCategory.Exists(categoryName);
        }

        private CounterCreationDataCollection CreateCounterDataCollection(string categoryName, List<IPerformanceCounter> counters)
        {
            var counterDataCollection = new CounterCreationDataCollection();
            foreach (var counter in counters)
            {
                CreateCounterFromNameAndType(categoryName, ref counterDataCollection, counter.Name, counter.CounterType);
            }
            return counterDataCollection;
        }

        private void CreateCounterFromNameAndType(string categoryName, ref CounterCreationDataCollection counterDataCollection, string name, PerformanceCounterType type)
        {
            // Leaving out registered counters makes a non-empty collection mean that some are
            // missing.
            if (!CounterExists(categoryName, name))
            {
                var counterData = new CounterCreationData();
                counterData.CounterType = type;
                counterData.CounterName = name;
                counterDataCollection.Add(counterData);
            }
        }
    }
}
