/*
 * Tree node that shows an instrument's name, read once at construction, and keeps the instrument
 * for later drag, preview and assignment.
 */
using System.Windows.Forms;
using dradevex.util;
using dradevex.music;

namespace dradevex.gui
{
	public class InstrumentTreeNode : TreeNode
	{
		private InstrumentMoniker mInstrument;

		public InstrumentTreeNode(InstrumentMoniker instrument,int idx_image,int idx_sel_image) : 
			base(instrument.getName(),idx_image,idx_sel_image)
		{
			mInstrument = instrument;
		}

		public InstrumentMoniker getInstrument()
		{
			return mInstrument;
		}
		
		public string getName()
		{
			return mInstrument.getName();
		}
	}

}
