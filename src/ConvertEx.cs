using System.Globalization;

namespace dradevex
{
	public class ConvertEx
	{
		/// <summary>
		/// Reads "0.5" as one half in every culture.
		/// </summary>
		public static double ToDouble(string value)
		{
			return double.Parse(value, CultureInfo.InvariantCulture);
		}
	}
}
