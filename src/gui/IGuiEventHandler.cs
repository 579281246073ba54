namespace dradevex.gui
{
	/// <summary>
	/// A control that handles the GuiEvents sent by it or its children.
	/// </summary>
	public interface IGuiEventHandler
	{
		void OnGuiEvent(GuiEvent gui_event);
	}
}
