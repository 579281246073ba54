using System;
using System.Windows.Forms;

namespace dradevex.gui
{
	//
	// only transfer events, containig no data, to a control and its parents
	//
	public class GuiEvent
	{
		public object mSender;

		public GuiEvent(object sender)
		{
			mSender = sender;
		}

		// send event to itself and if not accepted to the parents 
		public void Send()
		{
			Send(mSender);
		}

		// send to a particular receiver
		public void Send(object receiver)
		{
			// Every handler on the chain is called, from the receiver up through Control parents;
			// a handler cannot stop propagation. The walk ends at the first object that is not a
			// Control or has no parent.
			object target = receiver;
			while (target != null)
			{
				if (target is IGuiEventHandler) 
				{
					((IGuiEventHandler)target).OnGuiEvent(this);
				}

				target = getParent(target);
			}
		}

		private static Object getParent(Object obj)
		{
			if (obj is Control) return ((Control)obj).Parent;
			return null;
		}
	}

	public class GuiEventSelectTrack : GuiEvent
	{
		public GuiEventSelectTrack(Object sender) : base(sender) {}
	}

}
