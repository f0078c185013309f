using System;
using System.Collections;
using System.Text;

namespace PellaVio.Units
{
    public class MyDateSorter : IComparer
    {
        enum ChunkType { Alphanumeric, Numeric };

        // Checks a chunk to see if it should contain alphanumeric
        // characters only (ABCxyz, for example) or numbers only (123)
        private Boolean InChunk(Char ch, Char otherCh)
        {

            var type = ChunkType.Alphanumeric;

            if (Char.IsDigit(otherCh))
            {
                type = ChunkType.Numeric;
            }

            if ((type == ChunkType.Alphanumeric && Char.IsDigit(ch))
                || (type == ChunkType.Numeric && !Char.IsDigit(ch)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Splits each string into runs of digits and runs of non-digits and compares them run by
        /// run, so "page2" sorts before "page10". If either argument is null or not a string, the
        /// two compare as equal.
        /// </summary>
        public int Compare(Object x, Object y)
        {
            String str1 = x as String;
            String str2 = y as String;

            if (str1 == null || str2 == null)
                return 0;

            int pos1 = 0;
            decimal str1value = 0;

            int pos2 = 0;
            decimal str2value = 0;

            // Set up two indexes to walk through the strings, comparing
            // identical-type chunks in succession
            while (pos1 < str1.Length || pos2 < str2.Length)
            {

                // When one string runs out while all runs so far were equal, the shorter one sorts
                // first ("a1" before "a1b").
                if (pos1 >= str1.Length)
                {
                    return -1;
                }
                else if (pos2 >= str2.Length)
                {
                    return 1;
                }

                // Get a character from each string at the current location
                var ch1 = str1[pos1];
                var ch2 = str2[pos2];

                StringBuilder result1 = new StringBuilder();
                StringBuilder result2 = new StringBuilder();

                // A run keeps growing while each next character is the same kind, digit or not, as
                // the run's first character.
                while (pos1 < str1.Length && (result1.Length == 0
                    || InChunk(ch1, result1[0])))
                {
                    result1.Append(ch1);
                    pos1++;

                    if (pos1 < str1.Length) ch1 = str1[pos1];
                }

                while (pos2 < str2.Length && (result2.Length == 0
                    || InChunk(ch2, result2[0])))
                {
                    result2.Append(ch2);
                    pos2++;

                    if (pos2 < str2.Length) ch2 = str2[pos2];
                }

                // If both of the current chunks are numeric, compare them
                int result = 0;
                // Digit runs compare by numeric value, so "007" and "7" count as equal and the
                // next runs decide. Runs of up to 28 digits, such as date-time stamps, fit.
                if (Char.IsDigit(result1[0]) && Char.IsDigit(result2[0]))
                {
                    str1value = Convert.ToDecimal(result1.ToString());
                    str2value = Convert.ToDecimal(result2.ToString());

                    if (str1value < str2value) result = -1;
                    if (str1value > str2value) result = 1;
                }
                else
                {
                    // If not numeric, compare them as strings
                    result = result1.ToString().CompareTo(result2.ToString());
                }

                if (result != 0) return result;

            }

            return 0;
        }
    }
}
