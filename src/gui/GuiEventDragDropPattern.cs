using dradevex.music;

namespace dradevex.gui
{
	//
	// standard gui event which contains informations
	//
	public class GuiEventDragDropPattern : GuiEvent
	{
		/// <summary>
		/// BEGIN is sent when a drag starts, END when it finishes.
		/// </summary>
		public enum Type_t
		{
			BEGIN,
			END
		}

		public Type_t               mType;
		/// <summary>
		/// Null is allowed where no pattern lies before the insertion point, depending on the
		/// receiver.
		/// </summary>
		public NoteProvider         mNoteProvBehind;	// pattern is inserted direct behind nprov
		public GuiPattern.MoveType_t mMoveState;


		public GuiEventDragDropPattern(
			object sender, 
			Type_t type,
			NoteProvider noteprov_behind,
			GuiPattern.MoveType_t move_state) : base(sender) 
		{
			mType            = type;
			mNoteProvBehind  = noteprov_behind;
			mMoveState       = move_state;
			
		}
	}
}
