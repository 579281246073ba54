/*
 * Parses text of name=value pairs, split by a separator character that defaults to ';', into a
 * Hashtable of string keys and values. Typed getters read the stored strings and convert them,
 * falling back to a default when the key is absent. ToString and ToFile write the pairs back out,
 * and FromReader and FromFile read one pair per line. Static helpers convert between hex text and
 * byte arrays.
 */
using System;
using System.Collections;
using System.Text;

namespace dradevex
{
	public class ParameterHash : Hashtable
	{
		private char mSplitChar = ';';

		public ParameterHash(string msg_str)
		{
			FromString(msg_str);
		}

		public ParameterHash(string msg_str, char split_char)
		{
			// The separator must be set before parsing, because FromString splits on mSplitChar.
			mSplitChar = split_char;
			FromString(msg_str);
		}

		public ParameterHash()
		{
		}

		public void SetString(string name, string value)
		{
			this[name] = value;
		}

		public string GetString(string name)
		{
			return (string)this[name];
		}

		/// <summary>
		/// A key that is absent and a key stored with a null value both cause the exception.
		/// </summary>
		public string GetStringThrow(string name)
		{
			string value = GetString(name);
			if (value == null)
				throw new Exception("Property not found \"" + name + "\"");

			return value;
		}

		public string GetString(string name, string default_value)
		{
			string value = (string)this[name];
			if(value == null) return default_value; else return value;
		}

		/// <summary>
		/// Only the exact lowercase text "true" counts as true, so "True" or "1" give false.
		/// </summary>
		public bool GetBool(string name, string default_value)
		{
			string s = (string)this[name];
			if(s == null) s = default_value;
			if(s == null) return false; else return (s == "true");
		}

		public bool GetBool(string name)
		{
			return GetBool(name, "false");
		}

		/// <summary>
		/// A value that is not a number makes Convert.ToInt32 throw rather than return 0.
		/// </summary>
		public int GetInteger(string name)
		{
			string s = GetString(name);
			if(s == null) return 0; else return Convert.ToInt32(s);
		}

		public int GetInteger(string name, int default_value)
		{
			string s = GetString(name);
			if(s == null) return default_value; else return Convert.ToInt32(s);
		}

		public double GetDouble(string name, float default_value)
		{
			string s = GetString(name);
			if(s == null) return default_value; else return dradevex.ConvertEx.ToDouble(s);
		}

		/// <summary>
		/// Every pair is followed by the separator, including the last one, and the pairs come out
		/// in the Hashtable's enumeration order.
		/// </summary>
		public override string ToString()
		{
			string result = "";
			IDictionaryEnumerator e = GetEnumerator();
			while(e.MoveNext())
			{
				result = result + e.Key + "=" + e.Value + mSplitChar;
			}
			return result;
		}

		/// <summary>
		/// Strips at most one leading quote and one trailing quote, each on its own, so a quote on
		/// only one side is also removed.
		/// </summary>
		private string removeQuotes(string part)
		{
			if (part.Length > 0 && part[0]=='\"')
			{
				part = part.Substring(1);
			}
			if (part.Length > 0)
			{
				int plen = part.Length;
				if (part[plen - 1]=='\"')
				{
					part = part.Substring(0, plen - 1);
				}
			}
			return part;
		}

		/// <summary>
		/// Quotes are stripped from the whole pair, not from the key and value separately.
		/// Splitting on the first '=' only lets values contain '='; "a=1; b = x=y ;" gives key "a"
		/// with "1", and key "b " with " x=y". Add throws on a duplicate key.
		/// </summary>
		public void FromString(string msg_str)
		{
			string[] nvpair = msg_str.Split(mSplitChar);
			foreach(var nv in nvpair)
			{
				string value = nv;
				if (value != null && value.Length > 0)
				{
					value = value.Trim();
					if (value.Length > 0)
					{
						value = removeQuotes(value);
						value = value.Trim();
						if (value.Length > 0)
						{
							var subparts = value.Split(new char[] { '=' }, 2);
							if (subparts.Length != 2)
								throw new Exception("Invalid message! Missing \"=\": " + msg_str + " part: \"" + value + "\" length: " + subparts.Length);
							Add(subparts[0], subparts[1]);
						}
					}
				}
			}
		}

		public void FromReader(System.IO.TextReader sr)
		{
			string line;
			while((line = sr.ReadLine()) != null)
			{
				string[] parts = line.Split(new char[]{'='}, 2);
				if(parts.Length >= 2)
				{
					// Unlike FromString, the key is trimmed and the value is not, a repeated key
					// overwrites the earlier one, and lines without '=' are skipped.
					this[parts[0].Trim()] = parts[1];
				}
			}
		}

		public void FromFile(string file)
		{
			using(System.IO.StreamReader sr = new System.IO.StreamReader(file))
			{
				FromReader(sr);
			}
		}

		public void ToFile(string file)
		{
			using(System.IO.StreamWriter sr = new System.IO.StreamWriter(file))
			{
				foreach(DictionaryEntry e in this)
				{
					sr.WriteLine(e.Key + "=" + e.Value);
				}
			}
		}

		////////////////////////////////////////////////////
		// hex stuff

		public static int hex2int(char hex)
		{
			// Only uppercase letters are accepted, so callers pass uppercased text, as hex2byte
			// does.
			if (hex >= 'A' && hex <= 'F')
				return (hex - 'A') + 10;
			else if (hex >= '0' && hex <= '9')
				return (hex - '0');
			else
				throw new Exception("Invalid hex character\"" + hex + "\"!");
		}

		public static byte[] hex2byte(string hexstr)
		{

			// Separators are stripped first, so "0a-FF" becomes "0AFF" and gives bytes 10
			// (0*16+10) and 255 (15*16+15).
			hexstr = hexstr.ToUpper().Trim();
			hexstr = hexstr.Replace(" ", "");
			hexstr = hexstr.Replace("-", "");
			hexstr = hexstr.Replace("_", "");
			hexstr = hexstr.Replace("/", "");
			int len = hexstr.Length;
			if (len % 2 != 0)
				throw new Exception("Invalid hex string \"" + hexstr + "\" length is not a multiple of 2!");
			byte[] result = new byte[len / 2];
			for (int hsi = 0; hsi < len; hsi += 2)
			{
				int hexint1 = hex2int(hexstr[hsi]);
				int hexint2 = hex2int(hexstr[hsi + 1]);
				result[hsi / 2] = (byte)(hexint1 * 16 + hexint2);
			}
			return result;
		}

		public static string byte2hex(byte[] data, int groupby)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < data.Length; i++)
			{
				if (groupby > 0)
				{
					// A dash goes before each group but the first, so {1,2,3} with groupby 2 gives
					// "0102-03".
					if (i % groupby == 0 && i != 0) sb.Append("-");
				}
				string hstr = string.Format("{0:X}", data[i]);
				if (hstr.Length == 1) hstr = "0" + hstr;
				sb.Append(hstr);
			}
			return sb.ToString();
		}

		public static string byte2hex(byte[] data)
		{
			return byte2hex(data, 0);
		}
	}
}
