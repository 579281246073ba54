using System;
using System.Collections;
using System.Drawing;

namespace dradevex.gui
{
	/// <summary>
	/// Draws the images of a style from GuiSettings' sizes and colours: pattern blocks, the grid
	/// tiles of the lanes and of the info bar, and the tree icon. Block images are pooled until
	/// destroyPool, which a zoom calls.
	/// </summary>
	public class PatternImageFactory
	{
		private string    mName;
		private Hashtable mPool              = new Hashtable();
		private Image     mTrackGridNormal   = null;
		private Image     mTrackGridSelected = null;
		private Image     mLeft              = null;
		private Image     mMedium            = null;
		private Image     mRight             = null;
		private Image     mIcon              = null;

		private static Font  mFont      = new Font("Arial", 8);
		private static Color mColFill   = Color.FromArgb(90, 140, 220);
		private static Color mColBorder = Color.FromArgb(40, 70, 140);

		public PatternImageFactory(string style_name)
		{
			mName = style_name;
		}

		/// <summary>
		/// A piece of a block, a grid high: border at top and bottom, and on the closed sides.
		/// </summary>
		private Image createPiece(int width, bool left_closed, bool right_closed)
		{
			int height = GuiSettings.me().getGridHeight();
			Bitmap bmp = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(mColFill);
				Pen pen = new Pen(mColBorder);
				g.DrawLine(pen, 0, 0, width - 1, 0);
				g.DrawLine(pen, 0, height - 1, width - 1, height - 1);
				if (left_closed) g.DrawLine(pen, 0, 0, 0, height - 1);
				if (right_closed) g.DrawLine(pen, width - 1, 0, width - 1, height - 1);
			}
			return bmp;
		}

		public Image getLeft()
		{
			if (mLeft == null) mLeft = createPiece(4, true, false);
			return mLeft;
		}

		public Image getMedium()
		{
			if (mMedium == null) mMedium = createPiece(1, false, false);
			return mMedium;
		}

		public Image getRight()
		{
			if (mRight == null) mRight = createPiece(4, false, true);
			return mRight;
		}

		public Image getIcon()
		{
			if (mIcon == null)
			{
				Bitmap bmp = new Bitmap(16, 16);
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.FillRectangle(new SolidBrush(mColFill), 1, 4, 14, 8);
					g.DrawRectangle(new Pen(mColBorder), 1, 4, 13, 7);
				}
				mIcon = bmp;
			}
			return mIcon;
		}

		/// <summary>
		/// A block GuiSettings.getPatternSize(length) wide and a grid high with its name; lighter when
		/// highlighted.
		/// </summary>
		public Image getPatternImage(string name, float length, bool highlight)
		{
			string key = name + "|" + length + "|" + highlight;
			Image img = (Image)mPool[key];
			if (img != null)
				return img;

			int width  = GuiSettings.me().getPatternSize(length);
			int height = GuiSettings.me().getGridHeight();
			Bitmap bmp = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.DrawImage(getLeft(), 0, 0);
				g.FillRectangle(new TextureBrush(getMedium()), getLeft().Width, 0, width - getLeft().Width - getRight().Width, height);
				g.DrawImage(getRight(), width - getRight().Width, 0);
				if (highlight)
					g.FillRectangle(new SolidBrush(Color.FromArgb(96, 255, 255, 255)), 0, 0, width, height);
				g.DrawString(name, mFont, Brushes.White, new RectangleF(3, 2, width - 6, height - 4));
			}
			mPool[key] = bmp;
			return bmp;
		}

		/// <summary>
		/// One beat of a lane: GridsPerBar cells in the lane's colour, the gap after the last one a
		/// bar line.
		/// </summary>
		private Image createTrackGridImage(Color col_cell)
		{
			int cell   = GuiSettings.me().getGridWidth() + GuiSettings.me().getGridSpaceWidth();
			int cells  = GuiSettings.me().getGridsPerBar();
			int height = GuiSettings.me().getGridHeight();
			Bitmap bmp = new Bitmap(cell * cells, height);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(GuiSettings.me().getGridColor());
				g.FillRectangle(new SolidBrush(GuiSettings.me().getGridColorBar()), cell * cells - GuiSettings.me().getGridSpaceWidth(), 0, GuiSettings.me().getGridSpaceWidth(), height);
				for (int i = 0; i < cells; i++)
					g.FillRectangle(new SolidBrush(Color.FromArgb(255, col_cell)), i * cell, 0, GuiSettings.me().getGridWidth(), height);
			}
			return bmp;
		}

		public Image getTrackGridImage(bool selected)
		{
			if (mTrackGridNormal == null)
			{
				mTrackGridNormal   = createTrackGridImage(GuiSettings.me().getColTrackNormal());
				mTrackGridSelected = createTrackGridImage(GuiSettings.me().getColTrackSelect());
			}
			return selected ? mTrackGridSelected : mTrackGridNormal;
		}

		public void recreateTrackGridImages()
		{
			mTrackGridNormal   = null;
			mTrackGridSelected = null;
		}

		/// <summary>
		/// One cell of the grid with its gap.
		/// </summary>
		public Image getGridImage()
		{
			int width = GuiSettings.me().getGridWidth();
			Bitmap bmp = new Bitmap(width + GuiSettings.me().getGridSpaceWidth(), GuiSettings.me().getGridHeight());
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(GuiSettings.me().getGridColor());
				g.FillRectangle(new SolidBrush(Color.FromArgb(255, GuiSettings.me().getColTrackNormal())), 0, 0, width, bmp.Height);
			}
			return bmp;
		}

		/// <summary>
		/// One beat of the ruler above the lanes: a tick at each cell, a long one at the bar.
		/// </summary>
		public Image getInfoGridImage(int height)
		{
			int cell  = GuiSettings.me().getGridWidth() + GuiSettings.me().getGridSpaceWidth();
			int cells = GuiSettings.me().getGridsPerBar();
			Bitmap bmp = new Bitmap(cell * cells, height);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(GuiSettings.me().getColBack());
				Pen pen = new Pen(GuiSettings.me().getGridColorBar());
				for (int i = 0; i < cells; i++)
					g.DrawLine(pen, i * cell, (i == 0) ? 0 : height / 2, i * cell, height);
			}
			return bmp;
		}

		public void destroyPool()
		{
			mPool.Clear();
		}
	}
}
