/*
 * Holds a pair of bounds that is read from and written as "min; max" text in the current culture.
 * Two ranges compare equal by value when both bounds match, and the hash agrees with that
 * equality.
 */
using System;
using System.Globalization;

namespace Pelrevan.CONEXPP.AppletToolBox
{
    /// <summary>
    /// A closed interval of values, written "min; max" in the current culture.
    /// </summary>
    public class Range
    {
        public double Minimum { get; private set; }
        public double Maximum { get; private set; }

        public Range(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        /// <summary>
        /// Parses "min; max", for example "-25; 25".
        /// </summary>
        public static Range Parse(string text)
        {
            // Only the first two parts are read. double.Parse accepts the leading space in a part
            // such as " 25".
            string[] values = text.Split(';');
            return new Range(double.Parse(values[0], CultureInfo.CurrentCulture), double.Parse(values[1], CultureInfo.CurrentCulture));
        }

        public static bool operator ==(Range left, Range right)
        {
            // When either side is null, the two are equal only if both are null, so neither side
            // is dereferenced.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return ReferenceEquals(left, right);
            return left.Minimum == right.Minimum && left.Maximum == right.Maximum;
        }

        public static bool operator !=(Range left, Range right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            // An object that is not a Range becomes null through 'as', and then the comparison
            // with this non-null range is false.
            return this == obj as Range;
        }

        public override int GetHashCode()
        {
            // Ranges with equal bounds get equal hashes, as the == operator requires.
            return Minimum.GetHashCode() ^ Maximum.GetHashCode();
        }

        public override string ToString()
        {
            return String.Format("{0}; {1}", Minimum, Maximum);
        }
    }
}
