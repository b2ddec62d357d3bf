/*
 * Holds one log record as a fixed set of named columns that all start empty, with the proxy
 * session id column always present. Derived records pass extra column names to the protected
 * constructor and write values through the protected indexer. Reading an unknown name returns
 * empty.
 */
using System.Collections.Generic;
using System.Linq;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.Logging;

namespace SelneTro.Common.Logging
{
    public class LogData : ILogData
    {
		public const string PROXY_SESSION_ID_COLUMN_NAME = "ProxySessionId";
		private readonly string[] _columns = { PROXY_SESSION_ID_COLUMN_NAME };
		private readonly Dictionary<string, string> _dictionary;

	    public LogData(string proxySessionId = null): this(proxySessionId, new string[]{})
        {                  
        }

        protected LogData(string proxySessionId, string[] additionalColumns, string[] additionalColumnsBefore = null)
        {
            if (additionalColumnsBefore != null)
            {
                // Duplicates are dropped and the first occurrence is kept, so the columns placed
                // before come first, then ProxySessionId, then the rest.
                var beforeAndCommonColumns = additionalColumnsBefore.Concat(_columns).Distinct();
                _dictionary =
                    beforeAndCommonColumns.Concat(
                        additionalColumns)
                        .Distinct()
                        .ToDictionary(header => header,
                            s => string.Empty);
            }
            else
            {
                _dictionary =
                    _columns.Concat(
                        additionalColumns)
                        .Distinct()
                        .ToDictionary(header => header,
                            s => string.Empty);
            }

		    // Null or empty becomes "0", "0" is kept as it is, and any other id is stored in its
		    // ToHashedGuid form.
		    this[PROXY_SESSION_ID_COLUMN_NAME] = !string.IsNullOrEmpty(proxySessionId) ? (proxySessionId == "0" ? proxySessionId : proxySessionId.ToHashedGuid()) : "0";		    
		}

	    public List<string> ColumnHeaders => _dictionary.Keys.ToList();

		public string this[string columnHeader]
		{
			get
			{
				return !_dictionary.ContainsKey(columnHeader) ? string.Empty : _dictionary[columnHeader];
			}
			protected set
			{
				// Names outside the fixed set are ignored without error, and null is stored as
				// empty.
				if (_dictionary.ContainsKey(columnHeader))
				{
					_dictionary[columnHeader] = value ?? string.Empty;
				}
			}
		}
    }
}
