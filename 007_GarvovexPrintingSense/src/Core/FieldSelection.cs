/*
 * Pairs a field id with a list of chosen values and offers an order-sensitive equivalence check
 * between two selections.
 */
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Printing.Sense.Core
{
    public class FieldSelection
    {
        public FieldSelection()
        {
            Values = new List<FieldValue>();
        }

        public FieldSelection(string fieldId, params FieldValue[] values)
        {
            FieldId = fieldId;
            Values = values;
        }

        public string FieldId { get; set; }
        public IEnumerable<FieldValue> Values { get; set; }

        public bool IsEquivalentTo(FieldSelection other)
        {
            if (other == null)
            {
                return false;
            }

            if (!FieldId.Equals(other.FieldId))
            {
                return false;
            }

            // Values are compared position by position with FieldValue equality, so [a,b] and
            // [b,a] differ. A null list here matches an other list that is null or empty.
            return Values != null 
                ? Values.SequenceEqual(other.Values) 
                : other.Values == null || !other.Values.Any();
        }
    }
}
