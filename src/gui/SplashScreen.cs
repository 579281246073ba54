using System.Windows.Forms;
using dradevex.util;

namespace dradevex.gui
{
	/// <summary>
	/// The logo shown while the main form is built; hide(form) takes it away once the form has
	/// loaded.
	/// </summary>
	public class SplashScreen
	{
		private static SplashScreen mInstance = null;
		private Form mForm = null;

		public static SplashScreen me()
		{
			if (mInstance == null)
				mInstance = new SplashScreen();
			return mInstance;
		}

		public void show()
		{
			mForm = new Form();
			mForm.FormBorderStyle = FormBorderStyle.None;
			mForm.StartPosition   = FormStartPosition.CenterScreen;
			mForm.ShowInTaskbar   = false;
			mForm.BackgroundImage = ImageManager.me().GetImage("logo130.png");
			mForm.ClientSize      = mForm.BackgroundImage.Size;
			mForm.Show();
			Application.DoEvents();
		}

		public void hide(Form form)
		{
			if (mForm != null)
				mForm.Close();
			mForm = null;
			form.Activate();
		}
	}
}
