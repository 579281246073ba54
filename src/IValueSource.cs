namespace dradevex
{
	/// <summary>
	/// A store of string values by section and name, which IniFile can read and write instead of a
	/// file.
	/// </summary>
	public interface IValueSource
	{
		string getString(string section, string name);
		void setString(string section, string name, string value);
	}
}
