using System.Windows.Forms;
using System.Drawing;

namespace dradevex.gui
{
	/// <summary>
	/// Zeigt Fähnchen mit Informationen über Taktzahl etc. an. 
	/// </summary>
	public class GuiTrackInfoBar : PictureBox
	{
		private float mBeatPos;

		public GuiTrackInfoBar()
		{
			this.AllowDrop = true;
			// Alpha 0 makes the background fully transparent.
			this.BackColor = Color.FromArgb(0,0,0,0);
		}

		public void setBeats(float beat)
		{
			this.mBeatPos = beat;
		}

		public float getBeats()
		{
			return mBeatPos;
		}
	}
}
