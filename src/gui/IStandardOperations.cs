namespace dradevex.gui
{
	/// <summary>
	/// The edit operations the standard context menu sends to its control.
	/// </summary>
	public interface IStandardOperations
	{
		void delete();
		void properties();
		void copy();
		void paste();
		void cut();
	}
}
