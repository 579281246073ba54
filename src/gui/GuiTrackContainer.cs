using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using dradevex;
using dradevex.music;

namespace dradevex.gui
{
	/// <summary>
	/// container of the track instruments and track patterns
	/// </summary>
	public class GuiTrackContainer : Panel, IGuiEventHandler
	{
		private Panel mMusicInfoBar;
		private GuiTrackInfoPanel mTrackInfoBar;

		private GuiTrackPatternContainer mTrackPatternContainer;
		private GuiTrackInstrumentsContainer mTrackInstrumentsContainer;

		private const int WM_HSCROLL = 0x0114;
		private const int WM_VSCROLL = 0x0115;
		private const int SB_HORZ    = 0x0000;
		private const int SB_VERT    = 0x0001;
		
		private int mWidth			= GuiSettings.me().getGridWidth();
		private int mHeight			= GuiSettings.me().getGridHeight();
		private int mWidthSpace		= GuiSettings.me().getGridSpaceWidth();
		private int mHeightSpace	= GuiSettings.me().getGridSpaceHeight();
		/// <summary>
		/// The instrument column is fixed at ten grid widths at the starting grid size and does not
		/// follow later zoom.
		/// </summary>
		private int mInstrWidth		= GuiSettings.me().getGridWidth() * 10;
		
		private int mInfoBarHeight = GuiSettings.me().getTrackInfoBarHeight();


		private int mHScrollPosH = 0;
		private int mHScrollPosV = 0;
		private ArrayList mTrackTable = new ArrayList();
		/// <summary>
		/// -1 means no track is selected.
		/// </summary>
		private int mIdxSelected = -1;		// pointer to selected track


		private GuiPattern mDragDropPattern = null;
		/// <summary>
		/// Drag state lives between the BEGIN and END events and is cleared after END.
		/// </summary>
		private dradevex.music.NoteProvider mDragDropNoteProv = null;
		private GuiTrackPattern		mDragTrack = null;
		private GuiTrackPattern		mDropTrack = null;
		private GuiPattern.MoveType_t mDragMoveType = GuiPattern.MoveType_t.UNKNOWN;

		private InstrumentMoniker mDragDropInstr = null;
		private GuiTrackInstrument mDropTrackInstr = null;
				
		// dll import
		[DllImport("user32.dll")]

		private static extern int SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);


		// scroll positions for gui elements in track panel
		public int HScrollPos
		{
			// Sets only the thumb position of the native scroll bar. The panels themselves are
			// moved by updatePanelLocations.
			set { SetScrollPos(Handle, SB_HORZ, value, true); }
		}
		public int VScrollPos
		{
			set { SetScrollPos(Handle, SB_VERT, value, true); }
		}


		public GuiTrackContainer()
		{
			InitializeComponent();
			
			alignElements();
		}

		private void InitializeComponent()
		{
			mTrackInstrumentsContainer = new GuiTrackInstrumentsContainer();
			mTrackPatternContainer = new GuiTrackPatternContainer();

			// mTrackInstrumentsContainer
			this.mTrackInstrumentsContainer.BorderStyle = BorderStyle.None;
			
			this.mTrackInstrumentsContainer.Name = "mTrackInstrumentsContainer";
			this.mTrackInstrumentsContainer.TabIndex = 6;

			// mTrackPatternContainer
			this.mTrackPatternContainer.BorderStyle = BorderStyle.None;
			this.mTrackPatternContainer.Name = "mTrackPatternContainer";

			this.mTrackPatternContainer.TabIndex = 7;

			mTrackInfoBar = new GuiTrackInfoPanel();
			this.mTrackInfoBar.BorderStyle = BorderStyle.None;
			this.mTrackInfoBar.BackColor = Color.Green;
			this.mTrackInfoBar.BackgroundImage = GuiStyleManager.mePattern().getInfoGridImage(mInfoBarHeight);

			// white space left up in the Track-Container
			mMusicInfoBar = new Panel();
			mMusicInfoBar.BorderStyle = BorderStyle.None;
			mMusicInfoBar.BackColor = this.mTrackInstrumentsContainer.BackColor;

			this.Controls.Add(mTrackInfoBar);
			this.Controls.Add(mTrackInstrumentsContainer);
			this.Controls.Add(mTrackPatternContainer);

			// mTrackPanel
			this.BackColor = System.Drawing.Color.White;
			this.AutoScroll = true;
		}

		private void updatePanelLocations()
		{
			Color col = this.BackColor;
			if(this.Parent != null)
				col = this.Parent.BackColor;
				
			mTrackInstrumentsContainer.BackColor	= col;
			mMusicInfoBar.BackColor						= col;
			mTrackInfoBar.BackColor					= col;

			mTrackInstrumentsContainer.Location		= new Point(0, - mHScrollPosV);
			mMusicInfoBar.Location					= new Point(0, 0);
			// Pattern and info panels move left by the horizontal offset but start after the
			// instrument column and one gap, so the instruments stay fixed horizontally.
			mTrackPatternContainer.Location			= new Point(mInstrWidth-mHScrollPosH + mWidthSpace, -mHScrollPosV);
			mTrackInfoBar.Location					= new Point(mInstrWidth-mHScrollPosH + mWidthSpace,0);
		}

		protected override void WndProc(ref Message msg)
		{
			// scroll request code
			int b = (int) msg.WParam & 0xff;

			if (msg.Msg == WM_HSCROLL)
			{
				// Find out how the user scrolled.
				switch (b)
				{
					case 0:     // SB_LINEUP or SB_LINELEFT
						// Line steps are 10 px. Only decreases are clamped at 0; increases have no
						// upper limit here.
						mHScrollPosH -= 10;
						if (mHScrollPosH < 0)
							mHScrollPosH = 0;

						updatePanelLocations();
						break;
					
					case 1:     // SB_LINEDOWN or SB_LINERIGHT
						mHScrollPosH += 10;
						updatePanelLocations();
						break;
					
					case 4:     // SB_THUMBPOSITION
					case 5:     // SB_THUMBTRACK
						// The thumb position is 16 bits, so very long tracks cannot be reached by
						// dragging the thumb.
						mHScrollPosH = (int) msg.WParam >> 16;
						updatePanelLocations();
						break;
				}

				// The native bar is resynced after every request, including codes that are not
				// handled.
				HScrollPos = mHScrollPosH;
				VScrollPos = mHScrollPosV;
			}
			else if (msg.Msg == WM_VSCROLL)
			{
				// Find out how the user scrolled.
				switch (b)
				{
					case 0:     // SB_LINEUP or SB_LINELEFT
						mHScrollPosV -= 10;
						if (mHScrollPosV < 0)
							mHScrollPosV = 0;
						updatePanelLocations();
						break;
					
					case 1:     // SB_LINEDOWN or SB_LINERIGHT
						mHScrollPosV += 10;
						updatePanelLocations();
						break;
					
					case 4:     // SB_THUMBPOSITION
					case 5:     // SB_THUMBTRACK
						mHScrollPosV = (int) msg.WParam >> 16;
						updatePanelLocations();
						break;
				}

				HScrollPos = mHScrollPosH;
				VScrollPos = mHScrollPosV;
			}
			else
			{
				// Scroll messages never reach the base class, so the Panel's own AutoScroll does
				// not move the children.
				base.WndProc(ref msg);
			}
		}

		// Fügt alle GUI-elemente an der richtigen Position und in der richtigen Grösse ein.
		// das TrackPatternPanel und das TrackInstrumentsPanel sollen sich an die Side des TrackPanels anpassen
		private void alignElements()
		{
			int parent_width	= this.ClientRectangle.Width;		// wird von TrackPanel zugewiesen.
			int parent_height	= this.ClientRectangle.Height;

			// TrackInstrumentsPanel
			int track_info_bar	= mInfoBarHeight;
			int block_w			= GuiSettings.me().getGridWidth() * GuiSettings.me().getTrackWidth();
			// The info bar height is taken off the pattern area height.
			int block_h			= GuiSettings.me().getGridHeight() * GuiSettings.me().getTrackHeight() - track_info_bar;

			int info_bar_h		= mInfoBarHeight;
			
			mTrackInstrumentsContainer.Size = new Size(mInstrWidth, block_h);
			mTrackPatternContainer.Size		= new Size(block_w - mWidthSpace, block_h);
			mMusicInfoBar.Size				= new Size(mInstrWidth, info_bar_h);
			mTrackInfoBar.Size				= new Size(block_w - mWidthSpace, info_bar_h);
			updatePanelLocations();
			
			// scroll-margin: das überstehende TrackPanel und ein gewisser Rand wird
			// zwischen TC & TP aufgeteilt.
			this.SetAutoScrollMargin(	(block_w - (parent_width - mInstrWidth))/2, 0);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			alignElements();
			// Tracks are resized after the containers so they use the new sizes.
			resizeAll();
		}

		public GuiTrackPatternContainer getTrackPatternContainer() {return mTrackPatternContainer;}
		public GuiTrackInstrumentsContainer getTrackInstrContainer() {return mTrackInstrumentsContainer;}

		// Fügt ein Track zur Collection hinzu.
		public GuiTrack add(dradevex.music.Track me_track)
		{
			// New tracks are appended, so the index equals the current count.
			int idx = mTrackTable.Count;
			GuiTrack track = new GuiTrack(me_track, idx);

			int dx=0, dy=0;
			getAutoScrollPos(ref dx, ref dy);
			track.resize(idx, dx, dy, mTrackInstrumentsContainer.Size.Width);

			// fügt den geneirerten track selbst in die GuiCollection
			// und den TrackPattern an den TrackPatternContainer
			// und den TrackInstrument an den TrackInstrumentsContainer
			mTrackInstrumentsContainer.addTrack( track.getTrackInstrument() );
			mTrackPatternContainer.addTrack( track.getTrackPattern() );

			mTrackTable.Add(track);

			// Every track added becomes highlighted.
			track.select();		// highlighte

			return track;
		}

		// resized all tracks
		public void resizeAll()
		{
			int dx=0, dy=0;
			getAutoScrollPos(ref dx, ref dy);

			for(int i=0; i<mTrackTable.Count; i++) {
				GuiTrack track = (GuiTrack)mTrackTable[i];
				track.resize( i, dx, dy, mTrackInstrumentsContainer.Size.Width);
			}
			
			mTrackPatternContainer.resizeAll();

			// Info Bar übernimmt Grid welches sich geändert hat
			this.mTrackInfoBar.BackgroundImage = GuiStyleManager.mePattern().getInfoGridImage(mInfoBarHeight);
			mTrackInfoBar.updateLocations();
		}

		// Fügt dem aktuell selektierten Track ein bestimmtes Pattern hinzu
		public void addPatternToSelectedTrack(dradevex.music.NoteProvider prov)
		{
			mTrackPatternContainer.addPatternToSelectedTrack(prov);
		}
		
		///////////////////////////////////////////// EVENT
		public void OnGuiEvent(GuiEvent gui_event)
		{
			// Event: select track
			if (gui_event is GuiEventSelectTrack ) {

				if (gui_event.mSender is GuiPattern) {
					int idx = mTrackPatternContainer.getTrackIdx(((GuiPattern)gui_event.mSender).getParent());
					selectTrack(idx);	
				}

				if (gui_event.mSender is GuiTrackPattern) {
					int idx = mTrackPatternContainer.getTrackIdx((GuiTrackPattern)gui_event.mSender);
					selectTrack(idx);	
				}

				if (gui_event.mSender is GuiTrackInstrument) {
					int idx = mTrackInstrumentsContainer.getTrackIdx((GuiTrackInstrument)gui_event.mSender);
					selectTrack(idx);
				}
			}

			// Event: drag & drop instruments:
			if(gui_event is GuiEventDragDropInstr) {
				GuiEventDragDropInstr ei = (GuiEventDragDropInstr)gui_event;

				// start drag ? -> save Instrument
				if (ei.mType == GuiEventDragDropInstr.Type_t.BEGIN) {
					mDragDropInstr = ei.mInstrument;
				}

				// end of dragdrop -> insert the instrument in the destination track
				if( ei.mType == GuiEventDragDropInstr.Type_t.END) {
					if( gui_event.mSender is GuiTrackInstrument) {
						this.mDropTrackInstr = (GuiTrackInstrument)gui_event.mSender;
						if( this.mDragDropInstr != null) {
							// The instrument is set only when a BEGIN came first. A second END
							// without BEGIN does nothing.
							this.mDropTrackInstr.setInstrument(this.mDragDropInstr);
							this.mDropTrackInstr.alignElements();

							this.mDragDropInstr = null;
							this.mDropTrackInstr = null;
						}
					}
				}
			}

			// Event: drag & drop patterns: 
			if( gui_event is GuiEventDragDropPattern) {
				GuiEventDragDropPattern ep = (GuiEventDragDropPattern)gui_event;
				
				// start of drag
				if (ep.mType == GuiEventDragDropPattern.Type_t.BEGIN) {
					if( gui_event.mSender is GuiPattern) {
						this.mDragDropPattern = (GuiPattern)gui_event.mSender;
						// A drag from an existing pattern records its source track. A drag from
						// the select panel records only a note provider, which leads to an insert.
						this.mDragTrack = ((GuiPattern)gui_event.mSender).getParent();
					}
					if( gui_event.mSender is GuiPatternSelectPanel) {
						this.mDragDropNoteProv = ep.mNoteProvBehind;
					}					
					this.mDragMoveType = ep.mMoveState;

					// distribute MoveState (insert, move, ...) to all tracks
					distributeMoveState(this.mDragMoveType, mDragDropPattern);
				}

				// end of drag, find destination track
				if( ep.mType == GuiEventDragDropPattern.Type_t.END) {
					// The highlight is cleared whatever the move type.
					if (this.mDragDropPattern != null){
						this.mDragDropPattern.highlight(false);
					}

					// Drag state == MOVE, get destination track and move pattern objects in the engine-core 
					if( this.mDragMoveType == GuiPattern.MoveType_t.MOVE ) {
						// cast sender to track, if pattern will be used take its parent
						if (gui_event.mSender is GuiPattern) 
							this.mDropTrack = ((GuiPattern)gui_event.mSender).getParent();
						if (gui_event.mSender is GuiTrackPattern)
							this.mDropTrack = (GuiTrackPattern)gui_event.mSender;

						// drag and drop Pattern
						dradevex.music.Track src_track = null;
						dradevex.music.NoteProvider src_pat = null;

						// mDropTrack stays null if the sender is neither kind, and this line would
						// then throw.
						dradevex.music.Track dst_track = this.mDropTrack.getParent().getMusicEngineTrack();
						dradevex.music.NoteProvider dst_pat = ep.mNoteProvBehind;

						if ( this.mDragTrack != null) {
							src_track = this.mDragTrack.getParent().getMusicEngineTrack();
							src_pat = this.mDragDropPattern.getNoteProvider();

                            // use a little test ;)
                            dradevex.music.NoteProvider pre_src_pat = null;
                            // pre_src_pat is the provider after the source. Dropping a pattern
                            // onto itself, or in front of its own successor, would leave the order
                            // unchanged.
                            if (src_track.moveToNoteProvider(src_pat) == true) {
                                pre_src_pat = src_track.getNextNoteProvider();
                            }

                            // Such a drop executes nothing but still reaches the reset below.
                            bool unchanged = false;
                            if (dst_pat != null) {
                                if (src_pat.getId() == dst_pat.getId()) unchanged = true;
                                if (pre_src_pat != null && pre_src_pat.getId() == dst_pat.getId()) unchanged = true;
                            }
                            else {
                                // A null dst_pat means the end of the track. A drop at the end of
                                // the same track, when the source is already last, changes
                                // nothing.
                                if( pre_src_pat == null && src_track.getId() == dst_track.getId()) unchanged = true;
                            }

							// command move: src to dst
							if (!unchanged)
								CGuiCommandStack.me().execute(new CCmdMovePattern(		src_track, src_pat,
																						dst_track, dst_pat));
						}
						else {
							// command insert: dst
							src_pat = this.mDragDropNoteProv;
							CGuiCommandStack.me().execute(new CCmdInsertPattern(	dst_track, 
                                                                                    src_pat, 
                                                                                    dst_pat));
						}
					}

					// clear Drag & Drop
					this.mDragDropPattern = null;
					this.mDragDropNoteProv = null;
					this.mDragTrack = null;
					this.mDropTrack = null;
					this.mDragMoveType = GuiPattern.MoveType_t.UNKNOWN;
				}
			}
		}

		// ----------------------------------------------------------
		// getter / setter
		// ----------------------------------------------------------
		// ermittelt den Index einer Spur anhand der Music-Engine-Spur
		public int getTrackIdx(dradevex.music.Track track)
		{
			for (int i=0; i<mTrackTable.Count; i++) {
				GuiTrack trackGui = (GuiTrack)mTrackTable[i];
				// Tracks match by engine id, not by reference.
				if (trackGui.getMusicEngineTrack().getId() == track.getId()) {
					return i;
				}
			}
			return -1;
		}
		// Selektiert einen bestimmten Spur anhand der Music-Engine-Spur
		public void selectTrack(dradevex.music.Track track)
		{
			int idx = getTrackIdx(track);
			if (idx != -1)
				selectTrack(idx);
		}
	
		// selektiert einen bestimmten Track anhand eines Indexes
		public void selectTrack(int idx)
		{
			// Negative indexes are not rejected here. getTrackIdx returning -1 is filtered by the
			// caller.
			if (idx < mTrackTable.Count){

				mIdxSelected = idx;
				mTrackPatternContainer.selectTrack(idx);
				mTrackInstrumentsContainer.selectTrack(idx);
			}
		}

		// gibt den Index des selektierten Tracks zurück
		public int getIdxSelected(){ return mIdxSelected; }

		public void deleteAllPatternsInTrack(int idx)
		{
			mTrackPatternContainer.deleteAllPatternsInTrack(idx);
		}

		public void destroyAll()
		{
			mTrackPatternContainer.destroyAll();
			mTrackInstrumentsContainer.destroyAll();

			// The selection is reset because the indexes no longer exist.
			mTrackTable.Clear();
			mIdxSelected = -1;
		}

		// Entfernt einen bestimmten Track und aktualisiert alle Gui-Objekte.
		public void removeElement(int idx)
		{
			mTrackPatternContainer.removeElement(idx);
			mTrackInstrumentsContainer.removeElement(idx);
			mTrackTable.RemoveAt(idx);

			// The selection follows its track; a removed selected track leaves none selected.
			if (mIdxSelected == idx) mIdxSelected = -1;
			else if (mIdxSelected > idx) mIdxSelected--;
			this.resizeAll();
		}

		// gibt die anzahl der momentan in der liste der spuren eingetragenen tracks zurück
		public int getTrackCount()
		{
			return mTrackTable.Count;
		}

		// gibt den guiTrack zurück
		public GuiTrack getTrack(int idx)
		{
			return (GuiTrack)mTrackTable[idx];
		}

		// gibt track der engine-core zurück
		public dradevex.music.Track getSelectedMETrack()
		{
			int idx = getIdxSelected();
			if (idx < 0 || idx >= mTrackTable.Count) return null;

			GuiTrack tgui = getTrack(idx);
			if (tgui != null) return tgui.getMusicEngineTrack();
			else return null;
		}

		private void distributeMoveState(GuiPattern.MoveType_t move_type, GuiPattern drag_pattern)
		{
			for(int i=0; i<mTrackTable.Count; i++) {
				GuiTrack track = (GuiTrack)mTrackTable[i];
				track.getTrackPattern().setMoveState(move_type, drag_pattern);
			}
		}

		private void getAutoScrollPos(ref int dx, ref int dy)
		{
			// The pattern container's scroll position is negative or zero per WinForms, and
			// GuiTrack.resize adds it as an offset.
			dx = mTrackPatternContainer.AutoScrollPosition.X;
			dy = mTrackPatternContainer.AutoScrollPosition.Y;
		}

		// infobar
		public GuiTrackInfoPanel getInfoBar()
		{
			return this.mTrackInfoBar;
		}
	}
}
