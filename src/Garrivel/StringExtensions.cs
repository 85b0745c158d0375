/*
 * Capitalize only the first character, either by the current culture or invariantly; the rest of
 * the string is unchanged, and null or empty input is returned as is.
 */
using System;

namespace Garrivel
{
	public static class StringExtensions
	{
		public static String ToUpperFirst (this String str)
		{
			if(String.IsNullOrEmpty(str))
				return str;
			if(str.Length == 1)
				return str.ToUpper ();
			
			return Char.ToUpper (str[0]) + str.Substring (1);
		}

		public static String ToUpperFirstInvariant (this String str)
		{
			if(String.IsNullOrEmpty(str))
				return str;
			if(str.Length == 1)
				return str.ToUpperInvariant ();
			
			return Char.ToUpperInvariant (str[0]) + str.Substring (1);
		}
	}
}
