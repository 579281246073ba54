/*
 * Shows a borderless, screen-centered form with one text line and a progress bar. Each public
 * setter changes a control and then calls Application.DoEvents, so the change is painted while the
 * caller keeps the UI thread busy. Exceptions are written to the console and swallowed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dradevex.gui
{
	public class ProgressDlg : LogoForm, IProgressDlg
	{
		private System.Windows.Forms.ProgressBar mProgressBar;
		private System.Windows.Forms.Label mText1;

		public ProgressDlg() : base(null, LogoForm.eAlign.LEFT)
		{
			InitializeComponent();
		}

		public ProgressDlg(Image logo) : base(logo, LogoForm.eAlign.LEFT)
		{
			InitializeComponent();
			if (this.Height < logo.Height)
				this.Height = logo.Height;
		}

		public void show()
		{
			try
			{
				Show();
				Application.DoEvents();
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("e: " + ex);
			}
		}

		public void hide()
		{
			try
			{
				Hide();
				Application.DoEvents();
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("e: " + ex);
			}
		}

		public void setTitel(string str)
		{
			try
			{
				Text = str;
				Application.DoEvents();
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("e: " + ex);
			}
		}

		public void setText1(string str)
		{
			try
			{
				mText1.Text = str;
				Application.DoEvents();
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("e: " + ex);
			}
		}

		public void setProgress(int progress_value, int max_progress_value)
		{
			try
			{
				mProgressBar.Maximum = max_progress_value;
				// Maximum is set before Value so the new value is checked against the new range. A
				// value at or above the maximum is held one below it: with max 10, a value of 10
				// shows as 9.
				if (progress_value >= max_progress_value) progress_value = max_progress_value - 1;
				mProgressBar.Value = progress_value;
				Application.DoEvents();
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("e: " + ex);
			}
		}

		/// <summary>
		/// The bar is made 10 pixels narrower than a symmetric fit: 474 - 16 - 10 = 448.
		/// </summary>
		private void InitializeComponent()
		{
			this.mProgressBar = new System.Windows.Forms.ProgressBar();
			this.mText1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mText1
			// 
			this.mText1.Location = new System.Drawing.Point(8, 16);
			this.mText1.Name = "mText1";
			this.mText1.Size = new System.Drawing.Size(456, 23);
			this.mText1.TabIndex = 1;
			this.mText1.Text = "mText1";
			// 
			// ProgressDlg
			// 
			this.ClientSize = new System.Drawing.Size(474, 76);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.mText1, this.mProgressBar });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Titel";
			this.Text = "Text1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			// 
			// mProgressBar
			// 
			this.mProgressBar.Location = new System.Drawing.Point(8, 48);
			this.mProgressBar.Name = "mProgressBar";
			System.Console.WriteLine("ClientSize.Width: " + this.ClientSize.Width);
			this.mProgressBar.Size = new System.Drawing.Size(this.ClientSize.Width - (2 * mProgressBar.Location.X) - 10, 20);
			this.mProgressBar.TabIndex = 0;
			this.ResumeLayout(false);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// The null check covers size changes that arrive before InitializeComponent has
			// created the bar; the bar keeps an equal margin on both sides.
			if (this.mProgressBar != null)
				this.mProgressBar.Size = new System.Drawing.Size(this.ClientSize.Width - (2 * mProgressBar.Location.X), 20);
		}
	}
}
