/*
 * Writes a whole number, given as a digit string, in English words by splitting it into groups of
 * three digits from the highest scale down and following each non-zero group with its scale word.
 */
using System.Text;

namespace JalvaTor.Carnet.util.helper
{
    /// <summary>
    /// Numbers in English words, for the sum text of the general list.
    /// </summary>
    public static class Converter
    {
        private static readonly string[] Units =
        {
            "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten",
            "eleven", "twelve", "thirteen", "fourteen", "fifteen", "sixteen", "seventeen", "eighteen", "nineteen"
        };

        /// <summary>
        /// Indexed by the tens digit; the first two entries stay empty because numbers below twenty
        /// come from Units.
        /// </summary>
        private static readonly string[] Tens =
        {
            "", "", "twenty", "thirty", "forty", "fifty", "sixty", "seventy", "eighty", "ninety"
        };

        /// <summary>
        /// The index is the power of 1000 that a group stands for.
        /// </summary>
        private static readonly string[] Scales = { "", "thousand", "million", "billion", "trillion" };

        /// <summary>
        /// The whole number written in digits, in words: "1234" gives "one thousand two hundred
        /// thirty four".
        /// </summary>
        public static string ConvertToWords(string integerDigits)
        {
            long number = long.Parse(integerDigits.Trim());
            // Zero is the only number that no group spells, so it is returned at once.
            if (number == 0)
            {
                return Units[0];
            }
            StringBuilder words = new StringBuilder();
            for (int scale = Scales.Length - 1; scale >= 0; scale--)
            {
                long divisor = 1;
                for (int i = 0; i < scale; i++)
                {
                    divisor *= 1000;
                }
                // For 1234: at scale 1 the divisor is 1000 and the group is 1 ("one thousand"),
                // then at scale 0 the group is 234.
                int group = (int)(number / divisor % 1000);
                if (group == 0)
                {
                    continue;
                }
                words.Append(GroupToWords(group));
                if (scale > 0)
                {
                    words.Append(Scales[scale]).Append(' ');
                }
            }
            // Every group and scale word ends with a space, so only the trailing one is cut.
            return words.ToString().TrimEnd();
        }

        private static string GroupToWords(int group)
        {
            StringBuilder words = new StringBuilder();
            if (group >= 100)
            {
                // For 305 this gives "three hundred " and leaves 5 for Units.
                words.Append(Units[group / 100]).Append(" hundred ");
                group %= 100;
            }
            if (group >= 20)
            {
                words.Append(Tens[group / 10]).Append(' ');
                group %= 10;
            }
            if (group > 0)
            {
                words.Append(Units[group]).Append(' ');
            }
            return words.ToString();
        }
    }
}
