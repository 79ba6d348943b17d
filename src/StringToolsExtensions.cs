/*
 * Extension methods on string for trimming ends, taking text between or around markers, filtering,
 * counting words, and testing or replacing with a chosen StringComparison. Each is static and uses
 * only its arguments, with no shared state. Most call instance methods on the receiver directly,
 * so a null receiver throws, whereas ReplaceEx returns null for one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Realtime.Common.Toolkit
{
    public static class StringToolsExtensions
    {
        #region Public String Methods

        /// <summary>
        /// Drops the last pintRemoveChar characters: abcd with 2 gives ab, and a string shorter
        /// than the count, such as ab with 3, comes back unchanged.
        /// </summary>
        public static string RemoveLast(this string value, int pintRemoveChar)
        {
            if (value.Length < pintRemoveChar) { return value; }
            return value.Remove(value.Length - pintRemoveChar);
        }

        /// <summary>
        /// Uses the first occurrence of a and the last occurrence of b, so the result can span
        /// inner markers: x[a][b]y with [ and ] gives a][b. A missing marker, or b not lying after
        /// the end of a, gives an empty string.
        /// </summary>
        public static string GetStringBetween(this string value, string a, string b)
        {
            int posA = value.IndexOf(a);
            int posB = value.LastIndexOf(b);
            if (posA == -1)
            {
                return "";
            }
            if (posB == -1)
            {
                return "";
            }
            int adjustedPosA = posA + a.Length;
            if (adjustedPosA >= posB)
            {
                return "";
            }
            return value.Substring(adjustedPosA, posB - adjustedPosA);
        }


        /// <summary>
        /// Before uses the first occurrence of a and after uses the last, so a.b.c with . gives a
        /// before and c after; a missing marker, or nothing following it, gives an empty string.
        /// </summary>
        public static string GetStringBeforeAfter(this string value, string a, bool pblnBefore)
        {
            if (pblnBefore)
            {
                int posA = value.IndexOf(a);
                if (posA == -1) {return ""; }
                return value.Substring(0, posA); 
            }
            else
            {
                int posA = value.LastIndexOf(a);
                if (posA == -1) { return ""; }
                int adjustedPosA = posA + a.Length;
                if (adjustedPosA >= value.Length){ return ""; }
                return value.Substring(adjustedPosA);    
            }
            
        }

        /// <summary>
        /// A null or empty filter passes every value; otherwise the value must contain the filter,
        /// and lower-cased copies are compared when case is ignored.
        /// </summary>
        public static bool FilterPass(this string value, string pstrFilter, bool pblnMatchCase)
        {
            bool lblnReturn = true;

            if (!string.IsNullOrEmpty(pstrFilter))
            {
                string lstrValue = value;

                if (pblnMatchCase)
                {
                    if (!lstrValue.Contains(pstrFilter)) { lblnReturn = false; }

                }
                else
                {
                    if (!lstrValue.ToLower().Contains(pstrFilter.ToLower())) { lblnReturn = false; }
                }
            }
            return lblnReturn;
        }

        /// <summary>
        /// Counts the pieces between spaces, full stops and question marks, dropping empty ones, so
        /// "Hi. You?" counts 2; commas, tabs and line breaks do not separate words.
        /// </summary>
        public static int WordCount(this String str)
        {
            return str.Split(new char[] { ' ', '.', '?' },
                             StringSplitOptions.RemoveEmptyEntries).Length;
        }

        /// <summary>
        /// An empty toCheck returns true, since IndexOf finds it at position 0.
        /// </summary>
        public static bool Contains(this string source, string toCheck, StringComparison comp)
        {
            return source.IndexOf(toCheck, comp) >= 0;
        }

        /// <summary>
        /// Returns the whole string when the requested tail is at least as long as the string.
        /// </summary>
        public static string GetLast(this string pstrString, int pintLengthTail)
        {
            if (pintLengthTail >= pstrString.Length) { return pstrString; }
            return pstrString.Substring(pstrString.Length - pintLengthTail);
        }

        /// <summary>
        /// Returns the whole string when the requested head is at least as long as the string.
        /// </summary>
        public static string GetFirst(this string pstrString, int pintLengthHead)
        {
            if (pintLengthHead >= pstrString.Length) { return pstrString; }
            return pstrString.Substring(0, pintLengthHead);
        }

        /// <summary>
        /// Replaces every non-overlapping occurrence of oldValue under the given comparison,
        /// scanning left to right, so replacing aa with - in aaa gives -a. The empty-oldValue guard
        /// is needed because IndexOf would then match at the same index forever.
        /// </summary>
        public static string ReplaceEx(this string s, string oldValue, string newValue, StringComparison comparisonType)
        {
            // Check inputs.
            if (s == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(oldValue))
            {
                return s;
            }

            // Prepare string builder for storing the processed string.
            StringBuilder resultStringBuilder = new StringBuilder(Math.Min(4096, s.Length));

            // Analyze the replacement: replace all occurrences of sToReplace with sReplaceWith.

            // Used to keep track of where the last replacement ended.
            int prevReplaceIndex = 0;

            // Find the first occurence at the current index.
            
            for (int currReplaceIndex = 0; ; )
            {
                //  update the current replacement index.
                currReplaceIndex = s.IndexOf(oldValue, prevReplaceIndex, comparisonType);

                // if nothing found, end replacement process.
                if (currReplaceIndex < 0)
                {
                    break;
                }

                // Append the unaffected portion of the search string.
                resultStringBuilder.Append(s, prevReplaceIndex, currReplaceIndex - prevReplaceIndex);

                // Append the replacement string.
                resultStringBuilder.Append(newValue);

                // Prepare the next loop.
                prevReplaceIndex = currReplaceIndex + oldValue.Length;
            }

            // Append the unaffected portion of s - the tail.
            resultStringBuilder.Append(s, prevReplaceIndex, s.Length - prevReplaceIndex);

            // Return the result and avoid StringBuilders implicit ToString() call.
            return resultStringBuilder.ToString();
        }

        #endregion
    }
}
