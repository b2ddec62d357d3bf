/*
 * Extends TableInfo with three optional boolean flags, which the constructor stores as entries in
 * CustomProperties and typed accessors read back. A flag that was not requested is never added,
 * and the accessors read any null or non-bool value as false. The key strings used in the
 * constructor and in the accessors must stay identical.
 */
using Garvovex.Connectors.SDK.Common.DataContracts;
using System;
using System.Runtime.Serialization;

namespace Garvovex.Connectors.WebPackage.QWC
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(QwcTableInfo))]
    public class QwcTableInfo : TableInfo
    {
        public QwcTableInfo(string tableName, bool isConnectionCheckTable = false, bool isRawTable = false, bool includeInAddData = false) : base(tableName)
        {
            if (isConnectionCheckTable)
            {
                CustomProperties.Add("IsConnectionCheckTable", true);
            }
            if (isRawTable)
            {
                // The stored key is isRawOutput, not the parameter name, and it uses a different
                // casing from IsConnectionCheckTable. IsRawTable reads the same key, so the two
                // must change together.
                CustomProperties.Add("isRawOutput", true);
            }
            if (includeInAddData)
            {
                CustomProperties.Add("includeInAddData", true);
            }
        }

        public bool IsConnectionCheckTable()
        {
            return IsCustomPropertyTrue(@"IsConnectionCheckTable");
        }

        public bool IsRawTable()
        {
            return IsCustomPropertyTrue(@"isRawOutput");
        }

        public bool IsincludedInAddData()
        {
            return IsCustomPropertyTrue(@"includeInAddData");
        }

        private bool IsCustomPropertyTrue(string propertyName)
        {
            var propertyValue = GetCustomProperty(propertyName);
            // The is-bool test makes a missing entry or a value of another type read as false, and
            // the cast runs only after that test has passed.
            return propertyValue is bool && (bool)propertyValue;
        }
    }
}
