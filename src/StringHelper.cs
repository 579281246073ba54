/*
 * Expands {name} placeholders in a string by asking a caller-supplied callback for each name's
 * text.
 */
using System;
using System.Text;

namespace dradevex
{
	public class StringHelper
	{
		public delegate string delegateGetVariable(object ctx, string name);

		public static string replaceVariables(object ctx, string str, delegateGetVariable get_variable)
		{
			StringBuilder s = new StringBuilder();
			int ofs = 0;
			int ofs1 = 0;
			int ofs2 = 0;

			while(true)
			{
				// A '{' with no later '}' ends the loop, so the rest of the string is copied
				// literally; "a{b" stays "a{b".
				ofs1 = str.IndexOf('{', ofs);
				if (ofs1 < 0)
					break;
				ofs2 = str.IndexOf('}', ofs1);
				if (ofs1 < 0 || ofs2 < 0)
					break;
							
				s.Append(str.Substring(ofs, ofs1-ofs));
			
				// The name runs to the first '}' after '{', so "{a{b}" yields the name "a{b".
				// Example "x{v}y": ofs1=1, ofs2=3, "x" is appended, name "v", ofs becomes 4, then
				// "y" is appended after the loop.
				string name = str.Substring(ofs1+1, ofs2-ofs1-1);
				s.Append(get_variable(ctx, name));

				ofs = ofs2+1;
				if (ofs >= str.Length)
					break;
			}
			s.Append(str.Substring(ofs));
			
			return s.ToString();
		}
	}
}
