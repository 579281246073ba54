/*
 * Tree panel listing every pattern from the music engine, grouped by category or flat in
 * alphabetical order as the radio buttons choose. The image list built first fixes the index
 * layout that both tree builders rely on: one icon per distinct category at indices 0 to n-1, then
 * one generic icon per pattern at n + i. A left press records the point and node, and a move of at
 * least 3 pixels starts a drag whose begin event carries a freshly created note provider. A
 * release on a pattern plays it when the shared context menu's preview option is on, and a double
 * click inserts a new instance into the selected track.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using dradevex.gui;
using dradevex.music;
using dradevex.util;

namespace dradevex.gui
{
	public class GuiPatternSelectPanel : GuiTreeViewPanel
	{
		private bool            mDragDropPossible = false;
		/// <summary>
		/// Pattern node under the last left press or release; null after a press that hit no
		/// pattern node. Drag and double click read it.
		/// </summary>
		private PatternTreeNode mSelectedNode     = null;
		/// <summary>
		/// Maps category name to its icon index; it is filled only in initImageList, which must run
		/// before updateTreeCategory.
		/// </summary>
		private Hashtable       mCategoryTable    = new Hashtable();
		/// <summary>
		/// Press position that serves as origin for the drag distance test.
		/// </summary>
		private MouseEventArgs  mMouseEventArgs   = null;

		public GuiPatternSelectPanel() : base()
		{
			InitializeComponent();

			// initImageList fills mCategoryTable, so it has to run before the tree is built from
			// that table.
			this.mTreeView.ImageList = initImageList();
			this.updateTreeCategory();

			mRadioSortAlphabetic.CheckedChanged += new EventHandler(this.radioAlphabetic_CheckedChanged);
			mRadioSortCategory.CheckedChanged   += new EventHandler(this.radioCategory_CheckedChanged);
			// The menu is a shared singleton, so the preview setting is the same for every user of
			// PanelTreeViewContextMenu.me().
			this.ContextMenu = PanelTreeViewContextMenu.me();
		}

		private void onTreeItemHover(object sender, MouseEventArgs e)
		{
			Console.WriteLine("Hower....");
		}
		
		private void InitializeComponent()
		{
			this.mTreeView.DragEnter += new DragEventHandler(this.OnDragEnter);
			this.mTreeView.DragLeave += new EventHandler(this.OnDragLeave);
			this.mTreeView.DragDrop  += new DragEventHandler(this.OnDragDrop);
			this.mTreeView.DragOver  += new DragEventHandler(this.OnDragOver);
			this.mTreeView.MouseDown += new MouseEventHandler(this.OnMouseDown);
			this.mTreeView.MouseUp   += new MouseEventHandler(this.OnMouseUp);
			this.mTreeView.MouseMove += new MouseEventHandler(this.OnMouseMove);
			this.mTreeView.DoubleClick += new EventHandler(this.OnDoubleClick);
		}

		private ImageList initImageList()
		{
			ImageList imgList = new ImageList();

			imgList.ImageSize  = new System.Drawing.Size(16, 16);
			imgList.ColorDepth = ColorDepth.Depth32Bit;

			int cnt = 0;
			PatternCollection patterns = MusicEngineAccess.me().engine().getPatterns();
			for (int i = 0; i < patterns.getElementCount(); i++)
			{
				Pattern pattern = patterns.getElement(i);

				string category = pattern.getCategory();
				// A null or empty category becomes "Default"; updateTreeCategory applies the same
				// rule so the names match.
				if (category == null || category.Length == 0)
					category = "Default";

				// Only the first pattern of each category adds an icon; for categories Drums,
				// Bass, Drums the indices become Drums 0 and Bass 1.
				if (mCategoryTable[category] == null)
				{
					Image img = GuiStyleManager.mePattern().getIcon(category);
					imgList.Images.Add(img);

					mCategoryTable.Add(category, cnt++);
				}
			}

			// One generic icon per pattern follows the category icons, so pattern i uses index
			// count + i; with 2 categories and 5 patterns there are 7 images and pattern 3 uses
			// index 5.
			for (int i = 0; i < patterns.getElementCount(); i++)
			{
				Image img = GuiStyleManager.mePattern().getIcon();
				imgList.Images.Add(img);
			}

			return imgList;
		}

		private void updateTreeCategory()
		{
			this.mTreeView.BeginUpdate();
			this.mTreeView.Nodes.Clear();

			Hashtable nodeTable = new Hashtable();

			// Hashtable enumeration order is unspecified, so category nodes need not appear in the
			// order they were found.
			foreach (DictionaryEntry entry in mCategoryTable)
			{
				TreeNode node = new TreeNode((string) entry.Key, (int) entry.Value, (int) entry.Value);

				mTreeView.Nodes.Add(node);
				nodeTable.Add(entry.Key, node);
			}

			PatternCollection patterns = MusicEngineAccess.me().engine().getPatterns();
			for (int i = 0; i < patterns.getElementCount(); i++)
			{
				Pattern pattern = patterns.getElement(i);

				string category = pattern.getCategory();
				if (category == null || category.Length == 0)
					category = "Default";
				// The lookup fails when a pattern's category was not present when initImageList
				// filled mCategoryTable, and the method then throws.
				TreeNode categoryNode = (TreeNode) nodeTable[category];
				if (categoryNode == null)
                    throw new Exception("Error: updateTreeCategory");

				PatternTreeNode node = new PatternTreeNode(pattern, mCategoryTable.Count + i, mCategoryTable.Count + i);
				categoryNode.Nodes.Add(node);
			}

			mTreeView.EndUpdate();
		}

		private void updateTreeAlphabetic()
		{
			this.mTreeView.BeginUpdate();
			this.mTreeView.Nodes.Clear();

			ArrayList nodes = new ArrayList();
			PatternCollection patterns = MusicEngineAccess.me().engine().getPatterns();
			for (int i = 0; i < patterns.getElementCount(); i++)
			{
				Pattern pattern = patterns.getElement(i);

				PatternTreeNode node = new PatternTreeNode(pattern, mCategoryTable.Count + i, mCategoryTable.Count + i);
				nodes.Add(node);
			}

			// Sorts case-insensitively by pattern name; in this view every pattern is a root node
			// with no category level.
			IComparer stringCompare = new PatternTreeNodeComparer();
			nodes.Sort(stringCompare);

			for (int i = 0; i < nodes.Count; i++)
				mTreeView.Nodes.Add((PatternTreeNode) nodes[i]);

			mTreeView.EndUpdate();
		}

		private NoteProvider getSelectedPattern(PatternTreeNode node)
		{
			Pattern pattern = node.getPattern();
			// Each call creates a new note provider, so every drag or double click gets its own
			// instance.
			return pattern.create();
		}

		private void radioAlphabetic_CheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged fires on both the radio losing and the one gaining the check; the
			// Checked test rebuilds the tree only once.
			if (mRadioSortAlphabetic.Checked)
				updateTreeAlphabetic();
		}

		private void radioCategory_CheckedChanged(object sender, EventArgs e)
		{
			Console.WriteLine("radioAlphabetic:" + e.ToString());
			if (mRadioSortCategory.Checked)
				updateTreeCategory();
		}

		private void OnDragDrop(object sender, DragEventArgs e)
		{
		}

		private void OnDragEnter(object sender, DragEventArgs e)
		{
		}

		private void OnDragLeave(object sender, System.EventArgs e)
		{
			Console.WriteLine("OnDragLeave........");
		}

		private void OnDragOver(object sender, DragEventArgs e)
		{
			Console.WriteLine("OnDragOver........");
			e.Effect = DragDropEffects.Move;
		}

		protected override void OnMouseLeave(System.EventArgs e) 
		{
			// Leaving the panel stops a running preview, but only while the preview option is on.
			if (((PanelTreeViewContextMenu) this.ContextMenu).getPreviewPlayer() &&
				MusicEngineAccess.me().engine().PreviewPlayer.isPlaying())
				MusicEngineAccess.me().engine().PreviewPlayer.stop();
		}

		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			// Cleared on every press, so a press on empty space or on a category node leaves
			// nothing to drag.
			mSelectedNode = null;

			if (e.Button == MouseButtons.Right && this.ContextMenu != null)
				this.ContextMenu.Show(this, new Point(e.X, e.Y));
			else 
			if (e.Button == MouseButtons.Left)
			{
				mMouseEventArgs       = e;

				if (mTreeView.GetNodeAt(e.X, e.Y) is PatternTreeNode)
				{
					mSelectedNode      = (PatternTreeNode) mTreeView.GetNodeAt(e.X, e.Y);
					mTreeView.SelectedNode = mSelectedNode;
				}

				// The drag is armed even when no pattern node was hit; OnMouseMove then starts no
				// drag because mSelectedNode is null.
				mDragDropPossible  = true;
			}
		}

		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			if (mTreeView.GetNodeAt(e.X, e.Y) is PatternTreeNode)
			{
				mSelectedNode          = (PatternTreeNode) mTreeView.GetNodeAt(e.X, e.Y);
				mTreeView.SelectedNode = mSelectedNode;
				
				if (((PanelTreeViewContextMenu) this.ContextMenu).getPreviewPlayer())
				{
					// Stop before switching the preview pattern, then play it once without
					// looping.
					MusicEngineAccess.me().engine().PreviewPlayer.stop();
					MusicEngineAccess.me().engine().setPreviewPattern(mSelectedNode.getPattern());
					MusicEngineAccess.me().engine().PreviewPlayer.setLoop(false);
					MusicEngineAccess.me().engine().PreviewPlayer.play();
				}
			}
			else
			if (((PanelTreeViewContextMenu) this.ContextMenu).getPreviewPlayer() &&
				MusicEngineAccess.me().engine().PreviewPlayer.isPlaying())
                MusicEngineAccess.me().engine().PreviewPlayer.stop();

			mDragDropPossible = false;
		}

		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (mDragDropPossible)
			{
				if (e.Button != MouseButtons.Left) 
					return;
				
				// Distance is the sum of axis offsets: a press at (10,10) and a move to (12,11)
				// gives 2 + 1 = 3, which starts the drag.
				int deltaX = System.Math.Abs(mMouseEventArgs.X - e.X);	
				int deltaY = System.Math.Abs(mMouseEventArgs.Y - e.Y);	

				if (deltaX + deltaY >= 3)
				{
					mDragDropPossible  = false;

					// Any running preview is stopped before the drag begins.
					if (((PanelTreeViewContextMenu) this.ContextMenu).getPreviewPlayer() &&
						MusicEngineAccess.me().engine().PreviewPlayer.isPlaying())
						MusicEngineAccess.me().engine().PreviewPlayer.stop();

					if (mSelectedNode != null)
					{
						(new GuiEventDragDropPattern(this, GuiEventDragDropPattern.Type_t.BEGIN, 
							getSelectedPattern(mSelectedNode), GuiPattern.MoveType_t.MOVE)).Send(MusicEngineAccess.me().getTrackContainer());

						// The panel itself is the drag data; GuiPattern.OnDragOver accepts this
						// type and offers Move.
						this.DoDragDrop(this, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Scroll);
					}
				}
			}
		}

		private void OnDoubleClick(object sender, System.EventArgs e)
		{
			if (mSelectedNode != null)
			{
				// The new pattern goes into whichever track the composer reports as selected.
				Track currentTrack = GuiComposer.me().getSelectedMETrack();
				CGuiCommandStack.me().execute(new CCmdInsertPattern(currentTrack, getSelectedPattern(mSelectedNode), null));
			}
		}
	}
}
