using System;

namespace dradevex.gui
{
	/// <summary>
	/// An undoable step: execute it, and after that its inverse undoes it.
	/// </summary>
	public interface IGuiCommand
	{
		void execute();
		IGuiCommand getInverseCommand();
		String getDescription();
	}
}
