/*
 * Base for undoable commands: execute is expected to build the command that reverses it, which
 * getInverseCommand then returns.
 */
using System;
using dradevex.music;
using dradevex.util;

namespace dradevex.gui
{
	/// <summary>
	/// Kommandointerface ergänzt um inverses Kommando
	/// </summary>
	public abstract class CGuiCommand: IGuiCommand
	{
		/// <summary>
		/// This stays null until execute has run.
		/// </summary>
		protected IGuiCommand mInverseCommand=null;
		protected CGuiCommand() {
		}
		public IGuiCommand getInverseCommand()
		{
			return mInverseCommand;
		}
	  public abstract void execute();
	  public abstract String getDescription();
	}
}
