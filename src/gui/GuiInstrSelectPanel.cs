/*
 * Instrument selection panel that lists the engine's instruments in a tree view, either grouped
 * under category nodes or as one flat list sorted by name without regard to case, switched by the
 * two radio buttons. The image list holds one icon per distinct category first and then one per
 * instrument, so instrument i uses index categoryCount+i in both views. Pressing on an instrument
 * selects it; moving at least 3 pixels with the left button sends a drag BEGIN event to the track
 * container and starts a drag; releasing may play a preview, and a double-click assigns the
 * instrument to the selected track.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using dradevex.util;
using dradevex.music;

namespace dradevex.gui
{
	//
	// Custom panel control.
	// This is the instrument selection panel
	//
	public class GuiInstrSelectPanel : GuiTreeViewPanel
	{
		// variables
		private Hashtable            mCategoryTable = new Hashtable();
		/// <summary>
		/// Arguments of the last press on an instrument node; drag distance is measured from its
		/// position. It is kept until the next press on an instrument node.
		/// </summary>
		private MouseEventArgs       mMouseEventArgs = null;
		/// <summary>
		/// Armed by a left-button press and cleared on release or when a drag starts, so one press
		/// starts at most one drag.
		/// </summary>
		private bool                 mDragDropPossible = false;
		/// <summary>
		/// Instrument node under the last press, or null if that press hit a category node or empty
		/// space.
		/// </summary>
		private InstrumentTreeNode   mSelectedNode = null;

		
		// constructor
		public GuiInstrSelectPanel()
		{
			InitializeComponent();
			// The image list must be built before updateTreeCategory, because initImageList also
			// fills mCategoryTable, which the tree relies on.
			mTreeView.ImageList = initImageList();
	
			mRadioSortAlphabetic.CheckedChanged += new EventHandler(radioAlphabetic_CheckedChanged);
			mRadioSortCategory.CheckedChanged += new EventHandler(radioCategory_CheckedChanged);

			updateTreeCategory();

			// Shared context menu; OnMouseUp casts it to PanelTreeViewContextMenu, so it must stay
			// that type.
			ContextMenu = PanelTreeViewContextMenu.me();	
		}

		// initializes internal data
		private void InitializeComponent()
		{
			// set events handlers
			mTreeView.DragEnter += new DragEventHandler(OnDragEnter);
			mTreeView.DragLeave += new EventHandler(OnDragLeave);
			mTreeView.DragDrop += new DragEventHandler(OnDragDrop);
			mTreeView.DragOver += new DragEventHandler(OnDragOver);
			mTreeView.MouseDown += new MouseEventHandler(OnMouseDown);
			mTreeView.MouseMove += new MouseEventHandler(OnMouseMove);
			mTreeView.MouseUp += new MouseEventHandler(OnMouseUp);
			mTreeView.DoubleClick += new EventHandler(OnDoubleClick);
		}


		// initialize image list (one image per category and one per instrument)
		private ImageList initImageList()
		{
			ImageList imageList = new ImageList();
			imageList.ImageSize = new Size(16,16);
			imageList.ColorDepth = ColorDepth.Depth32Bit;
			// Next free image index; it ends equal to the number of distinct categories.
			int idx_image = 0;

			// pattern categories
			InstrumentCollection instruments = MusicEngineAccess.me().engine().getInstruments();
			for (int i=0;i<instruments.getElementCount();i++)
			{
				InstrumentMoniker instrument = instruments.getElement(i);				
				string category = instrument.getCategory();

				// category not already in table ?
				if (mCategoryTable[category] == null)
				{
					// Only the first instrument of each category adds an icon. Example: categories
					// A, B, A give A index 0 and B index 1.
					Image image = GuiStyleManager.meInstr().getIcon(category);
					imageList.Images.Add(image);
					mCategoryTable.Add(category,idx_image++);
				}
			}

			// pattern instruments
			for (int i=0;i<instruments.getElementCount();i++)
			{
				// Instrument icons follow all category icons. With 2 categories and 3 instruments
				// they take indices 2, 3 and 4, which matches Count+i below.
				Image image = GuiStyleManager.meInstr().getIcon();
				imageList.Images.Add(image);
			}

			return imageList;
		}

		// invalidate treeview (only redraw child window), done by RadioButtons to turn off selection
		public void InvalidateChilds()
		{
			mTreeView.Invalidate();
		}

		// fill the panel with data (sort by category)
		private void updateTreeCategory()
		{
			mTreeView.BeginUpdate();

			// clear tree
			mTreeView.Nodes.Clear();

			// insert root nodes of each category
			Hashtable catnodes = new Hashtable();
			// Hashtable enumeration order is not guaranteed, so category nodes are not in
			// insertion or name order.
			IDictionaryEnumerator enumerator = mCategoryTable.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// The category's image index is used for both the normal and the selected image.
				TreeNode catnode = new TreeNode((string)enumerator.Key,(int)enumerator.Value,(int)enumerator.Value);
				mTreeView.Nodes.Add(catnode);
				catnodes.Add(enumerator.Key,catnode);  // insert tree-node to list
			}
			
			// insert instruments
			InstrumentCollection instruments = MusicEngineAccess.me().engine().getInstruments();
			for (int i=0;i<instruments.getElementCount();i++)
			{
				InstrumentMoniker instrument = instruments.getElement(i);

				// get category
				string category = instrument.getCategory();
				// Categories come from mCategoryTable, built at construction, so an instrument
				// whose category was added to the engine later reaches the throw.
				TreeNode node_tocat = (TreeNode)catnodes[category];
				if (node_tocat == null)  // this should never happen
					throw new Exception("Error: updateTreeCategory");

				// Example: with 2 categories, instrument 0 uses image 2 and instrument 1 uses
				// image 3.
				InstrumentTreeNode node_new = new InstrumentTreeNode(instrument, mCategoryTable.Count+i,mCategoryTable.Count+i);
				node_tocat.Nodes.Add(node_new);
			}
			
			mTreeView.EndUpdate();

		}

		// fill the panel with data (sort by alphabet)
		private void updateTreeAlphabetic()
		{
			mTreeView.BeginUpdate();
			
			// clear tree
			mTreeView.Nodes.Clear();
			ArrayList list = new ArrayList();


			// insert instruments
			InstrumentCollection instruments = MusicEngineAccess.me().engine().getInstruments();
			for (int i=0;i<instruments.getElementCount();i++)
			{
				InstrumentMoniker instrument = instruments.getElement(i);

				// Same index as in the category view, so each instrument keeps its icon whatever
				// the sort mode.
				InstrumentTreeNode node_new = new InstrumentTreeNode(instrument, mCategoryTable.Count+i,mCategoryTable.Count+i);
				list.Add(node_new);
			}
			
			IComparer comparer = new InstrumentTreeNodeComparer();
			// Sorted by node name without regard to case, then added as top-level nodes with no
			// category parents.
			list.Sort(comparer);

			for (int i=0;i<list.Count;i++)
				mTreeView.Nodes.Add((InstrumentTreeNode)list[i]);

			mTreeView.EndUpdate();

		}
		

		// get selected instrument
		private InstrumentMoniker getSelectedInstrument(InstrumentTreeNode node)
		{
			InstrumentMoniker instrument = node.getInstrument();
			return instrument;
		}

		// sort mode radio button event handler
		private void radioAlphabetic_CheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged fires for both buttons when the choice switches, so only the newly
			// checked one rebuilds the tree.
			if (mRadioSortAlphabetic.Checked)
				updateTreeAlphabetic();
		}

		// sort mode radio button event handler
		private void radioCategory_CheckedChanged(object sender, EventArgs e)
		{
			if (mRadioSortCategory.Checked)
				updateTreeCategory();
		}

		//
		// drag drop ################################################
		//

		private void OnDragDrop(object sender, DragEventArgs e)
		{

		}

		private void OnDragEnter(object sender, DragEventArgs e)
		{

		}

		private void OnDragLeave(object sender, EventArgs e)
		{

		}

		private void OnDragOver(object sender, DragEventArgs e)
		{
			// DoDragDrop(this) carries the panel under its own type, so a drag started here shows
			// Move over the tree and anything else shows None.
			if (e.Data.GetDataPresent(typeof(GuiInstrSelectPanel)))
				e.Effect = DragDropEffects.Move;
			else
				e.Effect = DragDropEffects.None;
		}

		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			// Reset on every press, so a press away from instruments leaves nothing for drag,
			// preview or double-click.
			mSelectedNode = null;

			// ask for node
			if (mTreeView.GetNodeAt(e.X,e.Y) is InstrumentTreeNode)
			{
				mMouseEventArgs=e;
				mSelectedNode = (InstrumentTreeNode)mTreeView.GetNodeAt(e.X,e.Y);
				mTreeView.SelectedNode = mSelectedNode; 
			}

			// set variables
			if (e.Button == MouseButtons.Left)
				mDragDropPossible = true;
		}


		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			// No drag tracking until some press has landed on an instrument node.
			if (mMouseEventArgs == null) return;
			
			if ((mDragDropPossible && e.Button == MouseButtons.Left))
			{
				// 3 pixel gap
				int xdiff = Math.Abs(mMouseEventArgs.X - e.X);
				int ydiff = Math.Abs(mMouseEventArgs.Y - e.Y);
				
				// The distance is |dx|+|dy|: moving 2 px right and 1 px down (sum 3) starts the
				// drag, while 1+1 does not.
				if (xdiff+ydiff >= 3)
				{
					// Cleared before the drag starts because DoDragDrop blocks until the drag
					// ends; it must not start again on later moves.
					mDragDropPossible = false;
		
					// The BEGIN event goes to the track container and its parent controls before
					// the drag operation starts.
					if (mSelectedNode != null)
					{
						// send event
						new GuiEventDragDropInstr(this,
							GuiEventDragDropInstr.Type_t.BEGIN,
							mSelectedNode.getInstrument()).
						Send(MusicEngineAccess.me().getTrackContainer());
							
						// create drag-drop-event
						DoDragDrop(this,DragDropEffects.Move | DragDropEffects.Copy | DragDropEffects.Scroll);
					}
				}
			}
		}

		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			// preview Instrument
			mDragDropPossible = false;
			// Preview happens only when the context menu's preview option is on.
			if (((PanelTreeViewContextMenu)ContextMenu).getPreviewPlayer())
			{
				// A running preview is stopped before the instrument is switched.
				if (MusicEngineAccess.me().engine().PreviewPlayer.isPlaying())
					MusicEngineAccess.me().engine().PreviewPlayer.stop();

				// Without a selected node the preview instrument is not changed, but playback
				// still restarts with the previous one.
				if (mSelectedNode != null)
				{
					InstrumentMoniker instr = mSelectedNode.getInstrument();
					if (instr != null)
						MusicEngineAccess.me().engine().setPreviewInstrument(instr);
				}
				// The preview loops until a later mouse-up stops it.
				MusicEngineAccess.me().engine().PreviewPlayer.setLoop(true);
				MusicEngineAccess.me().engine().PreviewPlayer.play();
			}
		}

		private void OnDoubleClick(object sender, EventArgs e)
		{
			if (mSelectedNode != null)
			{
				// Assigns to the instrument track selected in the composer; nothing happens when
				// no track is selected.
				dradevex.gui.GuiTrackInstrument track = GuiComposer.me().getSelectedInstrument();
				if (track != null)
					track.setInstrument(mSelectedNode.getInstrument());
			}
		}
	}
}
