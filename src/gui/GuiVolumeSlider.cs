/*
 * Shows a borderless, always-on-top window holding only a vertical track bar ranged 0 to 100 as a
 * volume control; callers set and read the level through clamping accessors or take the track bar
 * itself.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace dradevex.gui
{
	public class GuiVolumeSlider : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TrackBar trackBarVolume;

		private System.ComponentModel.Container components = null;

		public GuiVolumeSlider()
		{

			InitializeComponent();

			BackColor = System.Drawing.Color.FromArgb(0xff, 0xe5, 0xff, 0x80);
		}

		public TrackBar getTBVolume()
		{
			return trackBarVolume;
		}

		public void setVolume(int val)
		{
			// Clamps into the track bar's 0 to 100 range, since a TrackBar throws on out-of-range
			// values; for example 150 becomes 100 and -5 becomes 0.
			if (val < 0)
			{  val = 0; }

			if (val > 100)
			{  val = 100; }

			trackBarVolume.Value = val;
		}

		public int getVolume()
		{
			return trackBarVolume.Value;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.trackBarVolume = new System.Windows.Forms.TrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVolume)).BeginInit();
            this.SuspendLayout();
            // 
            // trackBarVolume
            // 
            this.trackBarVolume.Location = new System.Drawing.Point(0, 0);
            this.trackBarVolume.Name = "trackBarVolume";
            this.trackBarVolume.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarVolume.Size = new System.Drawing.Size(40, 88);
            this.trackBarVolume.TabIndex = 0;
            this.trackBarVolume.Minimum = 0;
            this.trackBarVolume.Maximum = 100;
            this.trackBarVolume.TickFrequency = 10;
            // 
            // GuiVolumeSlider
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(40, 88);
            this.Controls.Add(this.trackBarVolume);
            this.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(100, 100);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(40, 88);
            this.Name = "GuiVolumeSlider";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GuiVolumeSlider";
            this.TopMost = true;
            this.ControlBox = false;
            this.AutoScale = false;
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVolume)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
