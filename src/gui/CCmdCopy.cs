using System.Windows.Forms;
using dradevex.util;

namespace dradevex.gui
{
	// generic copy command to be used by all objects
	public class CCmdCopy : CGuiCommand
	{
		/// <summary>
		/// Holds either the copied object itself or, for a normal copy, this command wrapping it;
		/// receivers must cast accordingly.
		/// </summary>
		public object Context;	// can be anything! (is cast to the right one by receiver)
		private bool mDirect;	// for commands -> is never pushed on command stack

		public CCmdCopy(object ctx, bool direct)
		{
			Context = ctx;
			mDirect = direct;
		}

		public CCmdCopy(object ctx)
		{
			Context = ctx;
			mDirect = false;
		}
		
		/// <summary>
		/// The inverse is a direct copy of the previous clipboard context, so undo restores it
		/// unchanged instead of wrapping it again.
		/// </summary>
		public override void execute()
		{
			// set the inverse Command
			mInverseCommand = new CCmdCopy(CGuiCommandStack.me().mContext, true);

			// paste the context
			if (mDirect) CGuiCommandStack.me().mContext = Context;
			else         CGuiCommandStack.me().mContext = this;
		}

		public override string getDescription() 
		{
			return Properties.inst().getLocalString("copy");
		}
	}
}
