/*
 * Gui event that carries an instrument and whether its drag begins or ends, sent up the control
 * parent chain by GuiEvent.Send.
 */
using dradevex.music;

namespace dradevex.gui
{
	//
	//  instrument select and insert
	//
	public class GuiEventDragDropInstr : GuiEvent
	{
		public enum Type_t
		{
			BEGIN,
			END
		}

		public Type_t          mType;
		public InstrumentMoniker mInstrument;
		
		public GuiEventDragDropInstr(
			object sender, 
			Type_t type, 
			InstrumentMoniker instrument) : base(sender)
		{
			mType       = type;
			mInstrument = instrument;
		}
	}
}
