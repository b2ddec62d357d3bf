/*
 * A value that is either text or a number, settable only from inside the class or subclasses.
 * Equality covers all three members, so instances compare correctly in sequences, set operations
 * and hash keys.
 */
namespace Garvovex.Printing.Sense.Core
{
    public class FieldValue
    {
        public FieldValue(string text)
        {
            Text = text;
            IsNumeric = false;
            // Text values always carry the number 0 and numeric values always carry null text, so
            // comparing all three members depends only on the chosen kind and its content.
            Number = 0;
        }

        public FieldValue(double number)
        {
            Text = null;
            IsNumeric = true;
            Number = number;
        }

        public string Text { get; protected set; }
        public bool IsNumeric { get; protected set; }
        public double Number { get; protected set; }

        protected bool Equals(FieldValue other)
        {
            return string.Equals(Text, other.Text) && IsNumeric.Equals(other.IsNumeric) && Number.Equals(other.Number);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact type match is required, so a subclass instance never equals a plain
            // FieldValue holding the same data.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((FieldValue)obj);
        }

        public override int GetHashCode()
        {
            // Unchecked lets the multiply by 397 wrap on overflow instead of throwing, while still
            // mixing all three members into the hash.
            unchecked
            {
                var hashCode = (Text != null ? Text.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IsNumeric.GetHashCode();
                hashCode = (hashCode * 397) ^ Number.GetHashCode();
                return hashCode;
            }
        }
    }
}
