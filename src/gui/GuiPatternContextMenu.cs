/*
 * Pattern context menu that puts three radio-style speed choices (double, normal, half) above the
 * standard items. Each popup reads the pattern's "speed" property to check the matching entry;
 * choosing one writes the speed as a string and updates the music engine.
 */
using System;
using System.Windows.Forms;
using dradevex.util;

namespace dradevex.gui
{
	//
	//  pattern context menu
	//
	internal class GuiPatternContextMenu : GuiContextMenu	
	{
		private GuiPattern mPattern;

		// constructor
		public GuiPatternContextMenu(GuiPattern patt) : base(patt)
		{
			mPattern = patt;			
		}


		// contextmenu implementation

		protected override void fillItems()
		{
			// patterns ##############################################
			double speed = ConvertEx.ToDouble(mPattern.getNoteProvider().getPropertyS("speed"));

			// The checks use exact comparison, so a speed such as 1.5 leaves all three entries
			// unchecked.
			addItem(Properties.inst().getLocalString("speed_double"),new EventHandler(OnSpeedDouble),
				"PMRadioUnchecked.bmp","PMRadioChecked.bmp", 
				true).Checked = (speed == 2.0);

			addItem(Properties.inst().getLocalString("speed_normal"),new EventHandler(OnSpeedNormal),
				"PMRadioUnchecked.bmp","PMRadioChecked.bmp", 
				true).Checked = (speed==1.0);

			addItem(Properties.inst().getLocalString("speed_half"),new EventHandler(OnSpeedHalf),
				"PMRadioUnchecked.bmp","PMRadioChecked.bmp", 
				true).Checked = (speed==0.5);

			MenuItems.Add(new MenuItem("-"));	// seperator

			// The standard undo, edit and properties items follow the separator.
			base.fillItems();
		}

		// event handlers of pattern menu ############################################
		private void OnSpeedNormal(Object sender, EventArgs e)
		{
			mPattern.getNoteProvider().setPropertyS("speed","1.0");
			// The engine update makes the new speed take effect in playback.
			MusicEngineAccess.me().update();
		}

		private void OnSpeedHalf(Object sender, EventArgs e)
		{
			mPattern.getNoteProvider().setPropertyS("speed","0.5");
			MusicEngineAccess.me().update();
		}

		private void OnSpeedDouble(Object sender, EventArgs e)
		{
			mPattern.getNoteProvider().setPropertyS("speed","2.0");
			MusicEngineAccess.me().update();
		}
	}
}
