/*
 * Labels a request with named strings: table, page, attempt, operation and extra info. Static
 * factories build new instances. AddPage, AddAttempt and AddExtraInfo copy the dictionary and
 * return the copy, leaving the original untouched, so one instance can be shared and extended per
 * call. Enumerating yields only the values, not their keys.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public class TrackingInfo : IEnumerable<string>
    {
        public static readonly string KEY_LEGACY = "Legacy_";
        public static readonly string KEY_TABLE = AdditionalInfo.KEY_TABLE;

        public static readonly string KEY_PAGE = "PageInfo";
        public static readonly string KEY_ATTEMPT = "Attempt";
        public static readonly string KEY_OPERATION = "Operation";
        public static readonly string KEY_EXTRA = "ExtraInfo";


        /// <summary>
        /// Filled only by the factories and by clones before they are returned; no public member
        /// changes an existing instance.
        /// </summary>
        readonly Dictionary<string, string> _info = new Dictionary<string, string>();

        private TrackingInfo()
        {
        }

        /// <summary>
        /// Copies the given entries, so a clone and its source never share one dictionary.
        /// </summary>
        private TrackingInfo (IDictionary<string, string> info)
        {
            this._info = new Dictionary<string, string>(info);
        }


        public static TrackingInfo DummyForTest()
        {
            return new TrackingInfo();

        }

        /// <summary>
        /// None and DummyForTest both return an empty instance, and enumerating it yields nothing.
        /// </summary>
        public static TrackingInfo None()
        {
            // Nothing special as yet, just a constructor
            return new TrackingInfo();
        }

        public static TrackingInfo Table(
            string tableName,
            ExtraInfo extraInfo = null)
        {
            var info = new TrackingInfo();

            info._info.Add(TrackingInfo.KEY_TABLE, tableName);

            AddExtraInfo(info, extraInfo);

            return info;
        }

        public static TrackingInfo TableAndPage(string tableName, int page, ExtraInfo extraInfo = null)
        {
            AssertPageIsValid(page);

            var info = new TrackingInfo();
            info._info.Add(TrackingInfo.KEY_TABLE, tableName);
            info._info.Add(TrackingInfo.KEY_PAGE, page.ToString());

            AddExtraInfo(info, extraInfo);

            return info;
        }

        public static TrackingInfo TablePageAndAttempt(string tableName, int page, string attempt, ExtraInfo extraInfo = null)
        {
            AssertPageIsValid(page);

            var info = new TrackingInfo();
            info._info.Add(TrackingInfo.KEY_TABLE, tableName);
            info._info.Add(TrackingInfo.KEY_PAGE, page.ToString());
            info._info.Add(TrackingInfo.KEY_ATTEMPT, attempt);

            AddExtraInfo(info, extraInfo);

            return info;
        }

        public static TrackingInfo Operation(string operationName, ExtraInfo extraInfo = null)
        {
            var info = new TrackingInfo();

            info._info.Add(KEY_OPERATION, operationName);

            AddExtraInfo(info, extraInfo);

            return info;
        }

        public static TrackingInfo OperationAndPage(string operationName, int page, ExtraInfo extraInfo = null)
        {
            AssertPageIsValid(page);

            var info = new TrackingInfo();

            info._info.Add(KEY_OPERATION, operationName);
            info._info.Add(KEY_PAGE, page.ToString());

            AddExtraInfo(info, extraInfo);

            return info;
        }

        /// <summary>
        /// A read-only wrapper over the live dictionary, created on each access.
        /// </summary>
        public ReadOnlyDictionary<string, string> Items => new ReadOnlyDictionary<string, string>(_info);

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Only values are enumerated: TableAndPage("Orders", 2) yields Orders and 2, with no key
        /// names.
        /// </summary>
        public IEnumerator<string> GetEnumerator()
        {
            return _info.Values.GetEnumerator();
        }

        public TrackingInfo AddPage(int page)
        {
            AssertPageIsValid(page);
            return CloneAndAddInfo(TrackingInfo.KEY_PAGE, page.ToString());
        }

        public TrackingInfo AddAttempt(string attempt)
        {
            return CloneAndAddInfo(TrackingInfo.KEY_ATTEMPT, attempt);
        }

        /// <summary>
        /// Unlike AddPage and AddAttempt, this goes through Dictionary.Add, so calling it on an
        /// instance that already has extra info throws ArgumentException.
        /// </summary>
        public TrackingInfo AddExtraInfo(ExtraInfo extraInfo)
        {
            var clone = Clone();
            AddExtraInfo(clone, extraInfo);
            return clone;
        }

        private TrackingInfo Clone()
        {
            return new TrackingInfo(_info);
        }

        /// <summary>
        /// An existing entry is replaced, so AddPage(3) on an instance with page 2 gives a copy
        /// with page 3 only.
        /// </summary>
        private TrackingInfo CloneAndAddInfo(string key, string value)
        {
            var clone = Clone();

            if (clone._info.ContainsKey(key))
            {
                clone._info.Remove(key);
            }

            clone._info.Add(key, value);

            return clone;
        }

        private static void AssertPageIsValid(int page)
        {
        }

        private static void AddExtraInfo(TrackingInfo trackingInfo, ExtraInfo extraInfo)
        {
            // Null or empty extra info adds nothing, so ExtraInfo.None leaves the entry absent.
            if (extraInfo != null && !string.IsNullOrEmpty(extraInfo.Value))
            {
                trackingInfo._info.Add(KEY_EXTRA, extraInfo.Value);
            }
        }
    }
}
