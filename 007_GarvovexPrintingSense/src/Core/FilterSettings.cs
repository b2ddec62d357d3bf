/*
 * Holds a filter's field selections and variable assignments. It merges another set into this one
 * and checks whether two sets are equivalent, ignoring the order of the fields.
 */
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Printing.Sense.Core
{
    public class FilterSettings
    {
        public FilterSettings()
        {
            Fields = new List<FieldSelection>();
            Variables = new Dictionary<string, string>();
        }

        public IEnumerable<FieldSelection> Fields { get; set; }
        public IDictionary<string, string> Variables { get; set; }

        public void Add(FilterSettings filters)
        {
            foreach (var field in filters.Fields)
            {
                var existingField = Fields.FirstOrDefault(f => f.FieldId == field.FieldId);
                // A new field is added by casting Fields to List, so Fields must still be a List.
                // The added selection is the same object as the one in the source settings.
                if (existingField == null)
                {
                    ((List<FieldSelection>)Fields).Add(field);
                }
                else
                {
                    // A field present in both sets keeps only the values found in both, so {a,b}
                    // merged with {b,c} leaves {b}. Intersect is lazy and is evaluated again each
                    // time Values is enumerated.
                    existingField.Values = existingField.Values.Intersect(field.Values);
                }
            }

            // Incoming variables overwrite existing ones, so for a shared key the merged value is
            // the one from filters.
            foreach (var variable in filters.Variables.Keys)
            {
                var value = filters.Variables[variable];
                if (Variables.ContainsKey(variable))
                {
                    Variables[variable] = value;
                }
                else
                {
                    Variables.Add(variable, value);
                }
            }
        }

        public bool IsEquivalentTo(FilterSettings other)
        {
            if (other == null)
            {
                return false;
            }

            // The counts must match, every field here must have an equivalent field there, and
            // each variable must exist on both sides with an equal value.
            if (Fields.Count() != other.Fields.Count())
            {
                return false;
            }
            if (Variables.Count() != other.Variables.Count())
            {
                return false;
            }

            if (!Fields.All(f => other.Fields.Any(f.IsEquivalentTo)))
            {
                return false;
            }

            foreach (var k in Variables.Keys)
            {
                if (!other.Variables.ContainsKey(k))
                {
                    return false;
                }

                if (!Variables[k].Equals(other.Variables[k]))
                {
                    return false;
                }

            }

            return true;
        }
    }
}
