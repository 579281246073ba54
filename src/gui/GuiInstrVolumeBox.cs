/*
 * Shows a speaker icon for one track's instrument voice and reads and writes that voice's "Volume"
 * and "Mute" properties on the music engine's track. A left click toggles mute and swaps the icon.
 * A right click opens a volume slider loaded with the current volume; its scroll events write
 * straight to the engine, and it hides again when it loses focus. Property values travel as
 * strings: mute as "1" or "0", volume as a decimal integer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dradevex.gui
{
	public class GuiInstrVolumeBox : PictureBox
	{
		private GuiTrackInstrument mGuiTrackInstrument;
		private GuiVolumeSlider mVolumeSlider = new GuiVolumeSlider();

		public GuiInstrVolumeBox(GuiTrackInstrument guitrackinstr)
		{
			mGuiTrackInstrument = guitrackinstr;
			Image = dradevex.util.ImageManager.me().GetImage("speaker.png");
			SizeMode = PictureBoxSizeMode.StretchImage;
			MouseDown += new MouseEventHandler(OnMouseDown);
			// Reads the engine's mute state so the icon matches it from the start; the same value
			// is then written back.
			setMute(getMute());
			TrackBar tb = mVolumeSlider.getTBVolume();
			tb.LostFocus += new EventHandler(trackBarVolume_LostFocus);
			tb.Scroll += new EventHandler(trackBarVolume_Scroll);
			mVolumeSlider.Hide();
		}
		private void trackBarVolume_LostFocus(Object obj, EventArgs e) {
			mVolumeSlider.Hide();
		}
		private void trackBarVolume_Scroll(Object obj, EventArgs e) {
			setMEInstrVolume(mVolumeSlider.getVolume());
		}
		public int getMEInstrVolume() {
			int propid = getMEInstrVolumeDescr().getId();
			string val = getMETrack().getInstrumentVoice().getProperty(propid, false);
			return System.Convert.ToInt32(val);
		}
		public void setMEInstrVolume(int val) {
			int propid = getMEInstrVolumeDescr().getId();
			getMETrack().getInstrumentVoice().setProperty(propid, val.ToString());
		}
		private dradevex.music.PropertyDescriptor getMEInstrVolumeDescr() {
			dradevex.music.PropertyDescriptorCollection plist = getMETrack().getInstrumentVoice().getPropertyList();
			return plist.findPropertyDescriptor("Volume");
		}
		public bool getMEInstrMute() {
			int propid = getMEInstrMuteDescr().getId();
			string val = getMETrack().getInstrumentVoice().getProperty(propid, false);
			int ival = System.Convert.ToInt32(val);
			// Any stored value other than 1, such as 0 or 2, counts as not muted.
			return (ival==1);
		}
		public void setMEInstrMute(bool val) {
			int propid = getMEInstrMuteDescr().getId();
			getMETrack().getInstrumentVoice().setProperty(propid, val ? "1" : "0");
		}
		private dradevex.music.PropertyDescriptor getMEInstrMuteDescr() {
			dradevex.music.PropertyDescriptorCollection plist = getMETrack().getInstrumentVoice().getPropertyList();
			return plist.findPropertyDescriptor("Mute");
		}
		private dradevex.music.Track getMETrack() {
			// Resolved on every call through the owning GuiTrackInstrument, so it follows whatever
			// engine track that owner's GuiTrack currently returns.
			return mGuiTrackInstrument.getGuiTrack().getMusicEngineTrack();
		}
		private void setMute(bool mute) {
			if (mute==true) {
				Image = dradevex.util.ImageManager.me().GetImage("speaker_mute.png");
			}
			else {
				Image = dradevex.util.ImageManager.me().GetImage("speaker.png");
			}
			setMEInstrMute(mute);
		}
		private bool getMute() {
			return getMEInstrMute();
		}

		private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			if (e.Button == MouseButtons.Right) {
				mVolumeSlider.setVolume(getMEInstrVolume());
				mVolumeSlider.Show();
				// Uses the box's own top-left corner, converted to screen coordinates, as the
				// slider's location.
				mVolumeSlider.Location = PointToScreen(new System.Drawing.Point(0, 0));
			}
			if (e.Button == MouseButtons.Left) {
				setMute(!getMute());
			}
		}
	}
}
