using System;
using System.Collections;

namespace Obrabex.Sdx.ControlsLibrary
{
	/// <summary>
	/// A Comparer that sorts strings so that digits are ordered numerically
	/// </summary>
	public sealed class StringLogicalComparer : IComparer
	{
		/// <summary>
		/// Comparator singleton, so as not to allocate one each time it is used.
		/// </summary>
		private static readonly IComparer _default = new StringLogicalComparer();

		/// <summary>
		/// Gets a numeric string comparer.
		/// </summary>
		public static IComparer Default
		{
			// Shared instance; the comparer holds no state.
			get { return _default; }
		}

		/// <summary>
		/// Compare 2 objects.
		/// </summary>
		/// <param name="x">first object</param>
		/// <param name="y">Second object</param>
		/// <returns>0 if they are equal, a negative value if the first is less than the second, a positive value if the first is greater than the second</returns>
		public int Compare(object x, object y)
		{
			// treat nulls as less than
			if (x == null && y == null)
				return 0;
			if (x == null)
				return -1;
			if (y == null)
				return 1;
 
			// if both objects are strings, use the string comparer
			if (x is string && y is string)
				return Compare((string) x,(string) y);
 
			// use default comparer
			return Comparer.Default.Compare(x, y);
		}

		/// <summary>
		/// Compare strings.
		/// </summary>
		/// <param name="s1">first string</param>
		/// <param name="s2">Second string</param>
		/// <returns>0 if they are equal, a negative value if the first is less than the second, a positive value if the first is greater than the second</returns>
		public static int Compare(string s1, string s2)
		{
			// treat nulls as less than
			if (string.IsNullOrEmpty(s1))
			{
				// Null and empty are treated alike and sort before any non-empty string.
				if (string.IsNullOrEmpty(s2))
					return 0;
				return -1;
			}
			if (string.IsNullOrEmpty(s2))
			{
				return 1;
			}
 
			// save the string lengths for comparisons
			int s1Length = s1.Length,
				s2Length = s2.Length;
 
			// Despite the name, this tests for a letter or digit. Strings starting with
			// punctuation sort first, e.g. "_a" before "a".
			bool allDigits1 = Char.IsLetterOrDigit(s1[0]);
			bool allDigits2 = Char.IsLetterOrDigit(s2[0]);
 
			// strings that start with a letter or digit
			// are greater than anything else
			if (allDigits1 && !allDigits2)
				return 1;
 
			if (!allDigits1)
			{
				if (allDigits2)
					return -1;
			}
 
			int i1 = 0,
				i2 = 0;
			char ch1 = s1[i1],
				ch2 = s2[i2];
			int result    = 0;
			do 
			{
				// get the next char
				ch1 = s1[i1];
				ch2 = s2[i2];
 
				// are they both digits?
				allDigits1 = Char.IsDigit(ch1);
				allDigits2 = Char.IsDigit(ch2);
 
				// non-numeric characters
				if (!allDigits1 && !allDigits2)
				{
					// Letters compare case-insensitively by upper-cased char code, so "apple"
					// sorts before "Banana".
					if (ch1 != ch2)
					{
						var isLetter1 = Char.IsLetter(ch1);
						var isLetter2 = Char.IsLetter(ch2);
						if (isLetter1 && isLetter2)
						{
							// case insenstive comparison
							ch1 = Char.ToUpper(ch1);
							ch2 = Char.ToUpper(ch2);
							result = ch1 - ch2;
							if (result != 0)
								return result;
						}
						else if (!isLetter1 && !isLetter2)
						{
							// Two non-letters compare by raw char code.
							result = ch1 - ch2;
							if (result != 0)
								return result;
						}
						else
						{
							// At the same position a letter sorts after punctuation.
							if( isLetter1 )
								return 1;
							if( isLetter2)
								return -1;
						}
					}
				}
					// both are numbers, so use numeric comparison
				else if (allDigits1 && allDigits2)
				{
					// Compares whole digit runs numerically; i1 and i2 come back on the last digit
					// of each run.
					result = CompareNumbers(s1, s1Length, ref i1, s2, s2Length, ref i2);
					if (result != 0)
						return result;
				}
				else
				{
					// At the same position a digit sorts before any non-digit.
					if (allDigits1)
						return -1;
					if (allDigits2)
						return 1;
				}
				i1++;
				i2++;
				// Running out of s1 first means s1 is a prefix (or equal), so "ab" sorts before
				// "abc".
				if (i1 >= s1Length)
				{
					if (i2 >= s2Length)
						return 0;
					return -1;
				}
			} while (i2 < s2Length);
			// s2 ran out while s1 still has characters, so s1 is greater.
			return 1;
		}

		/// <summary>
		/// Compare 2 strings with numerics
		/// </summary>
		/// <param name="s1">First String</param>
		/// <param name="s1Length">Length of first string.</param>
		/// <param name="i1">Index into the first string.</param>
		/// <param name="s2">Second String.</param>
		/// <param name="s2Length">Length of the second string.</param>
		/// <param name="i2">Index into the second string.</param>
		/// <returns>0 if they are equal; a negative value if s1 is less than s2; a positive value if s1 is greater than s2</returns>
		private static int CompareNumbers(string s1, int s1Length, ref int i1, string s2, int s2Length, ref int i2)
		{
			// record the start of the sequence of digits
			// for each string, then collect all digits
			// so we can compare them later.
			int nzStart1     = i1;
			int nzStart2     = i2;
			int endNumIndex1 = i1;
			int endNumIndex2 = i2;
 
			// nzStart skips leading zeros, so only significant digits are compared by value.
			ScanNumber(s1, s1Length, i1, ref nzStart1, ref endNumIndex1);
			ScanNumber(s2, s2Length, i2, ref nzStart2, ref endNumIndex2);
 
			int origEnd1 = i1;
			// Left on the last digit so the caller's increment steps past the run.
			i1 = endNumIndex1 - 1;
			int origEnd2 = i2;
			i2 = endNumIndex2 - 1;
 
			// compare number lengths
			int nza1 = endNumIndex1 - nzStart1,
				nza2 = endNumIndex2 - nzStart2;
 
			// Fewer significant digits means a smaller number: "9" has 1, "10" has 2, so 9 sorts
			// first. Equal counts fall back to digit-by-digit comparison.
			if (nza1 == nza2)
			{
				int result;
				// compare number digits
				for (int j1 = nzStart1, j2 = nzStart2; j1 <= i1; ++j1, ++j2)
				{
					result = s1[j1] - s2[j2];
					if (result != 0)
						return result;
				}
 
				// if number of digits is the same
				// check the string lengths
				nza1 = origEnd1 - endNumIndex1;
				// Equal values: these are minus the full run lengths, so more leading zeros sorts
				// first, e.g. "a007" before "a7".
				nza2 = origEnd2 - endNumIndex2;
 
				if (nza1 == nza2)
					return 0;
			}
 
			// longer string is greater
			if (nza1 < nza2)
				return -1;
			return 1;
		}

		/// <summary>
		/// Find where a sequence of digits starts
		/// </summary>
		/// <param name="s">String to find the start digits in</param>
		/// <param name="length">Length of the string</param>
		/// <param name="start">Start of number sequence in string</param>
		/// <param name="nzStart">Start of non-zero sequence</param>
		/// <param name="end">End of number sequence in string</param>
		private static void ScanNumber(string s, int length, int start, ref int nzStart, ref int end)
		{
			// Precondition: s[start] is a digit. For "0012" at start 0: nzStart 2, end 4.
			nzStart = start;
			end = start;
			bool countZeros = true;
			char ch = s[end];
			do 
			{
				if (countZeros)
				{
					if ('0' == ch)
						nzStart++;
					else
						countZeros = false;
				}
				end++;
				if (end >= length)
					break;
				ch = s[end];
			} while (Char.IsDigit(ch));
		}
	}
}
