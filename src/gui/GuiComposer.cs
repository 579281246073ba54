/*
 * Builds and runs the application's single main window. Main shows a splash screen and runs the
 * lazily created instance. Its constructor lays out a menu, a seven-button toolbar, a tempo combo
 * box and a main panel that holds the pattern, instrument and track views. The constructor also
 * creates the music engine, registers it with the track container through MusicEngineAccess and
 * loads music.xml, after which MusicEngineAccess.me().update() refreshes the views. Menu and
 * toolbar handlers act on the engine's player, its track list and the project path kept in
 * mFileName. Resizing rebuilds a stretched copy of the background image.
 */
using System;
using System.Timers;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Crownwood.Magic.Common;
using Crownwood.Magic.Docking;
using Crownwood.Magic.Menus;
using Crownwood.Magic.Collections;


namespace dradevex.gui
{
    /// <summary>
    /// the only GUI 
    /// </summary>
    public class GuiComposer : TorteToForm
    {
        /// <summary>
        /// Layout variants read by updateSizes, which handles TOP and LEFT and leaves the layout
        /// unchanged for any other value.
        /// </summary>
        enum eAlignmentMode  { TOP, LEFT, RIGHT };

        /// <summary>
        /// Grid width handed to GuiSettings at startup and on every zoom step; setZoomHoriz never
        /// lets it fall below 6.
        /// </summary>
        private int      mZoomHoriz                   = 16;



        /// <summary>
        /// Static so other classes can reach it, but it stays null until the constructor creates it
        /// after the toolbar and tempo controls.
        /// </summary>
        public static dradevex.music.MusicEngine mMusicEngine     = null;

        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.Splitter mSplitterPattInstr;

        private System.Windows.Forms.Panel mMainPanel;
        private System.Windows.Forms.Panel mSelectPanel;

        private GuiPatternSelectPanel mPatternSelect;
        private GuiInstrSelectPanel     mInstrumentSelect;
        private GuiTrackContainer     mTrackContainer;
        private RoundPanel            mTrackContainerRoundPanel;

        private GuiButtonBar          mButtonBar;

        /// <summary>
        /// Path used by File/Save; set by loadProject and Save As, so after startup it holds
        /// "music.xml" until another file is opened or saved.
        /// </summary>
        private string                mFileName     = null;

        private System.Windows.Forms.ComboBox mBpm;

        /// <summary>
        /// Backing field for me(); Main runs the instance created there.
        /// </summary>
        private static GuiComposer    mInstance        = null;

        // docking manager
        protected Crownwood.Magic.Docking.DockingManager docking_manager = null;
        protected System.Windows.Forms.ImageList docking_manager_images;
        protected int docking_manager_image_idx         = 0;

        // background
        private System.Drawing.Image          mBgImageOriginal   = null;
        /// <summary>
        /// Stretched copy of mBgImageOriginal sized to the client area; owned by this form,
        /// disposed and recreated on every resize.
        /// </summary>
        private System.Drawing.Bitmap         mBgCreated         = null;
		
        private eAlignmentMode                mMode              = eAlignmentMode.LEFT;
		
		
        /// <summary>
        /// Lazily creates the instance on first call, so the constructor, with its engine creation
        /// and project load, runs when Main first asks for the form.
        /// </summary>
        public static GuiComposer me()
        {
            if (mInstance == null)
                mInstance = new GuiComposer();
            return mInstance;
        }
		
        private void InitDockingManager()
        {
            Bitmap toolbar = dradevex.util.ImageManager.me().GetTransparentBitmap("docking_default.bmp");

            docking_manager_images = new System.Windows.Forms.ImageList();
            // AddStrip cuts the bitmap into tiles as wide as the list's ImageSize, and each tile
            // becomes one image index.
            docking_manager_images.Images.AddStrip(toolbar);					
	
            docking_manager = new DockingManager(this, Crownwood.Magic.Common.VisualStyle.IDE);
            docking_manager.AutoResize = false;
        }
        private void InitMenu()
        {
            Bitmap toolbar = dradevex.util.ImageManager.me().GetTransparentBitmap("menu_file.bmp");

            ImageList file_menu_images = new System.Windows.Forms.ImageList();
            // Index 1 and index 2 below select the second and third tiles of this strip for Open
            // and Save.
            file_menu_images.Images.AddStrip(toolbar);

            MenuControl menubar = new MenuControl();
            MenuCommand menu_file = new MenuCommand("&File");
            menubar.MenuCommands.Add(menu_file);
            
            MenuCommand menu_file_open   = new MenuCommand("&Open",
                                           file_menu_images, 1, new EventHandler(  this.menuFileOpen_Click));      
            MenuCommand menu_file_save   = new MenuCommand("&Save",
                                           file_menu_images, 2, new EventHandler(  this.menuFileSave_Click));      
            MenuCommand menu_file_save_as= new MenuCommand("Save&As",
                                                            new EventHandler(  this.menuFileSaveAs_Click));
            MenuCommand menu_file_save_audio= new MenuCommand("Save Audio...",
                                                            new EventHandler(  this.menuFileSaveAudio_Click));


            menu_file.MenuCommands.AddRange(new MenuCommand [] {menu_file_open, 
                                                                 menu_file_save,
                                                                 menu_file_save_as,
                                                                 menu_file_save_audio});

            MenuCommand menu_edit = new MenuCommand("&Edit");

            menubar.MenuCommands.Add(menu_edit);
            
            MenuCommand menu_view = new MenuCommand("&View");
            menubar.MenuCommands.Add(menu_view);
            menubar.BackColor = Color.FromArgb(223, 255, 96);
            this.Controls.Add(menubar);
        }
        private void InitButtonBox()
        {
            // Buttons are indexed in the order they are added, and toolBarMain_ButtonClick
            // switches on that index (0 to 6), so reordering these lines changes what each button
            // does.
            mButtonBar = new GuiButtonBar();			
            mButtonBar.addButton("Button_Play.png");
            mButtonBar.addButton("Button_Pause.png");
            mButtonBar.addButton("Button_Stop.png");
            mButtonBar.addButton("Button_Upload.png");
            mButtonBar.addButton("Button_Delete.png");
            mButtonBar.addButton("Button_Minus.png");
            mButtonBar.addButton("Button_Plus.png");
            
            mButtonBar.ButtonClick += new GuiButtonBar.GuiButtonBarClickEventHandler(toolBarMain_ButtonClick);
        }
        private void updateBackgroundImage()
        {
            // BackgroundImage is cleared first so the form never points at the bitmap that is
            // disposed next.
            this.BackgroundImage = null;

            if (mBgCreated != null)
            {
                mBgCreated.Dispose();
                mBgCreated              = null;
            }
			
            // A minimized or collapsed window reports a zero size, and a Bitmap cannot be created
            // with a zero dimension, so in that case no background is built.
            if (ClientRectangle.Width  > 0)
            {
                if (ClientRectangle.Height > 0)
                {	
                    mBgCreated              = new Bitmap(ClientRectangle.Width, ClientRectangle.Height, mBgImageOriginal.PixelFormat);
				
                    System.Drawing.Graphics g_new = System.Drawing.Graphics.FromImage(mBgCreated);
                    // The whole original is drawn into the whole new bitmap, so the image is
                    // stretched to the client size, not tiled or cropped.
                    g_new.DrawImage(mBgImageOriginal, new Rectangle(0, 0, mBgCreated.Width, mBgCreated.Height), new Rectangle(0, 0, mBgImageOriginal.Width, mBgImageOriginal.Height), GraphicsUnit.Pixel );
                    g_new.Dispose();
				
                    BackgroundImage         = mBgCreated;
                }
            }
        }
        public GuiComposer()
        {
            // Loaded before InitializeComponent and updateBackgroundImage, which scales this image
            // to the client size.
            mBgImageOriginal = dradevex.util.ImageManager.me().GetImage("background.jpg");
			
            EnableDoubleBuffering();
            SetStyle(ControlStyles.DoubleBuffer, true);
            
            Closed +=new EventHandler(formClosed);

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            Text            = "TorteTo COMPOSER";

            updateBackgroundImage();

            // InitializeComponent has set the client size to 1024x768, so the layout below is
            // computed from those values; the anchors then track later resizes.
            int X = ClientRectangle.X;
            int Y = ClientRectangle.Y;
            int W = ClientRectangle.Width;
            int H = ClientRectangle.Height;



            InitDockingManager();
            InitMenu();

            // The static engine setup runs before the button bar is built and before an engine
            // instance is created further down.
            dradevex.music.MusicEngine.init();
            InitButtonBox();
            mButtonBar.Location = new System.Drawing.Point(0, 30);
            this.Controls.Add(mButtonBar);

            Label lbl_tempo = new Label();
            lbl_tempo.Text = "Bpm";
            lbl_tempo.Size = new Size(40, 20);
            lbl_tempo.TextAlign = ContentAlignment.MiddleRight;
            // Places the label vertically centred on the button bar: Y = barY + barH/2 - labelH/2.
            // For example, a bar at 30 that is 40 high gives 30 + 40 - 10 - 20 = 40, so a 20-high
            // label spans 40 to 60 around the bar's centre at 50.
            lbl_tempo.Location = new System.Drawing.Point( mButtonBar.Location.X + mButtonBar.Width + 5, mButtonBar.Location.Y + mButtonBar.Height - lbl_tempo.Height/2 - mButtonBar.Height/2);
            lbl_tempo.BackColor = Color.FromArgb(0, 0,0,0);
            this.Controls.Add(lbl_tempo);

            mBpm = new ComboBox();
            mBpm.Size = new Size(70, 20);
            mBpm.Location = new Point(lbl_tempo.Location.X + lbl_tempo.Width + 2, lbl_tempo.Location.Y) ; 
            mBpm.DropDownStyle = ComboBoxStyle.DropDownList;
            // Fills the list from 20 to 500 in steps of 5, giving 97 entries, all numeric, which
            // lets mBpm_SelectedIndexChanged parse the text with Convert.ToInt32.
            for(int bpm = 20; bpm <= 500; bpm += 5)
                mBpm.Items.Add(Convert.ToString(bpm));
            mBpm.Text       = "30";
            // The handler is attached after the initial "30" is set, so that assignment does not
            // push a tempo into the engine; the value set later by loadProject does go through the
            // handler.
            mBpm.SelectedIndexChanged +=new EventHandler(mBpm_SelectedIndexChanged);
            this.Controls.Add(mBpm);

            mMusicEngine    = new dradevex.music.MusicEngine(".\\");
            GuiSettings.me().setGridWidthHeight(mZoomHoriz, GuiSettings.me().getGridHeight());	
			
            // -------------
            mMainPanel = new Panel();
            mMainPanel.Location     = new Point(0, 97);
            // With the 1024x768 client size, the main panel starts below the menu and button bar
            // at y = 97 and is 1024 x 671.
            mMainPanel.Size         = new System.Drawing.Size(W, H - 97);			
            mMainPanel.BackColor    = Color.FromArgb(0, 0,0,0);
            mMainPanel.Anchor       = (  AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom | AnchorStyles.Top ); 
            this.Controls.Add(mMainPanel);
            
            // ---
            mSelectPanel = new Panel();
            mSelectPanel.Anchor     = (  AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Top ); 
            mSelectPanel.Location   = new System.Drawing.Point(5, 0);
            // With W = 1024 this column is 1024/4 - 10 = 246 wide and H - 102 = 666 high.
            mSelectPanel.Size       = new System.Drawing.Size(W / 4 - 10, H - 97 - 5);
            mSelectPanel.BackColor  = Color.FromArgb(255, 255, 255, 255);
            mMainPanel.Controls.Add(mSelectPanel);
            

            mTrackContainer         = new GuiTrackContainer();
            this.mTrackContainer.Name = "mTrackContainer";		
            this.mTrackContainer.TabIndex = 8;		
						
            mTrackContainerRoundPanel                = new RoundPanel(mTrackContainer);
            mTrackContainerRoundPanel.Anchor         = (  AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom | AnchorStyles.Top ); 
            // The track view starts at W/4 = 256 and is W*3/4 - 5 = 763 wide, leaving a small gap
            // to the right of the select panel.
            mTrackContainerRoundPanel.Location       = new Point(W / 4, 0);	
            mTrackContainerRoundPanel.Size           = new System.Drawing.Size((W * 3 / 4) - 5, H - 97 - 5);
            mTrackContainerRoundPanel.Text           = "Tracks";
            mMainPanel.Controls.Add(mTrackContainerRoundPanel);

            // reset
            MusicEngineAccess.init(mMusicEngine, mTrackContainer);
            // Runs after mBpm and mTrackContainer exist, so the loaded tempo is written into the
            // combo box and the old track views are cleared.
            loadProject("music.xml");
			
            mSplitterPattInstr          = new System.Windows.Forms.Splitter();
            mSplitterPattInstr.Dock     = System.Windows.Forms.DockStyle.Top;
            mSplitterPattInstr.MinSize  = 100;
            mSplitterPattInstr.SplitterMoved +=new SplitterEventHandler(OnSplitterMoved);

            mPatternSelect = new GuiPatternSelectPanel();
	    mPatternSelect.Size		       =  new System.Drawing.Size(W / 4 - 5, H / 3);					
	    mPatternSelect.Text		       =  "Patterns";				
	    mPatternSelect.Name		       =  "mPatternSelect";		
	    mPatternSelect.TabIndex		   =  12;
            mPatternSelect.Dock        =  System.Windows.Forms.DockStyle.Top;
            		
            mInstrumentSelect = new GuiInstrSelectPanel();
	    mInstrumentSelect.Size		   = new System.Drawing.Size(W / 4 - 5, H / 3);			
	    mInstrumentSelect.Text		   = "Instruments";	
	    mInstrumentSelect.Name		   = "mInstrumentSelect";	
	    mInstrumentSelect.TabIndex	   = 13;
            mInstrumentSelect.Dock         = System.Windows.Forms.DockStyle.Fill;

            // Add order matters for docking: the last-added control is docked first. The pattern
            // panel takes the top, the splitter sits just below it, and the instrument panel fills
            // what is left.
            mSelectPanel.Controls.Add(mInstrumentSelect);
            mSelectPanel.Controls.Add(mSplitterPattInstr);
            mSelectPanel.Controls.Add(mPatternSelect);

            ProgressDlg p           = new ProgressDlg(dradevex.util.ImageManager.me().GetImage("logo130.png"));
            p.BackColor             = Color.FromArgb(0, 0,0,0);
            p.BackgroundImage       = mBgImageOriginal;
            // The progress dialog uses the same unscaled background image as the form.
            ProgressDlgManager.me().setCallback(p);
            StartPosition           = FormStartPosition.CenterScreen;
        }

        private void formClosed(object sender, System.EventArgs e)
        {
            // Both the main player and the preview player are stopped on close before the message
            // manager is stopped.
            MusicEngineAccess.me().engine().Player.stop();
            MusicEngineAccess.me().engine().PreviewPlayer.stop();

            MessageManager.me().stop();
        }
        private void mBpm_SelectedIndexChanged(object sender, EventArgs e)
        {			
            // The combo box holds only numeric entries, so the parse cannot meet non-numeric text.
            MusicEngineAccess.me().engine().setBpm(Convert.ToInt32(mBpm.Text));

            // The info bar may not exist yet; when it does, its player offsets are recomputed for
            // the new tempo.
            if (mTrackContainer.getInfoBar() != null)
                mTrackContainer.getInfoBar().setPlayerOffsets();
        }
        public void EnableDoubleBuffering ()
        {
            // Set the value of the double-buffering style bits to true.
            this.SetStyle (
                ControlStyles.AllPaintingInWmPaint |  // Stop erasing background
                ControlStyles.UserPaint |             // We're doing all the work ourselves...
                ControlStyles.DoubleBuffer,           // Buffer gets flipped in WM_PAINT handler
                true);
            this.UpdateStyles ();                     // Push it all to effect...
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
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
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.WindowState = FormWindowState.Normal;
            this.Name = "GuiComposer";
            this.Text = "GuiComposer";
            this.Load += new System.EventHandler(this.GuiComposer_Load);
            this.ResumeLayout(false);
        }
        #endregion

        #region mainLoop
        /// <summary>
        /// Windows Forms requires a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main() 
        {
            // The splash screen is shown before me() constructs the form and loads the project;
            // GuiComposer_Load hides it once the form is loaded.
            SplashScreen.me().show();
			
            System.Windows.Forms.Application.Run(me());
        }

        #endregion
		
        #region gui-events
        /// <summary>
        /// Adds a track to the engine first, then adds a view for it; toolbar button 3 does the
        /// same.
        /// </summary>
        private void btnAddTrack_Click(object sender, System.EventArgs e)
        {
            dradevex.music.Track track_added = mMusicEngine.getTracks().addElement();
            mTrackContainer.add(track_added);
        }
        private void GuiComposer_Load(object sender, System.EventArgs e)
        {
            // Refreshes the views before the splash screen is hidden, so the form appears already
            // populated.
            MusicEngineAccess.me().update();
            SplashScreen.me().hide(this);
        }
        private void btnPlay_Click(object sender, System.EventArgs e)
        {
            MusicEngineAccess.me().engine().Player.play();
        }

        private void btnStop_Click(object sender, System.EventArgs e)
        {
            MusicEngineAccess.me().engine().Player.stop();
        }
        private void menuFileNew_Click(object sender, System.EventArgs e)
        {
        }
        private void loadProject(string file_name)
        {
            // Set before loading, so File/Save later writes to this same path.
            mFileName       = file_name;

            // Existing track views are destroyed before the engine reloads, and update() then
            // rebuilds them from the new project. The null checks let this run before the
            // container or the combo box has been built.
            if (mTrackContainer != null)
                mTrackContainer.destroyAll();

            mMusicEngine.loadProject(mFileName);
            MusicEngineAccess.me().update();
            if (mBpm != null)
                mBpm.Text       = Convert.ToString(MusicEngineAccess.me().engine().getBpm());
        }
        private void menuFileOpen_Click(object sender, System.EventArgs e)
        {
            string filename    = GuiFileDialog.getOpenFileNameDialog();

            if (filename != null)
                loadProject(filename);
        }
        private void menuFileSave_Click(object sender, System.EventArgs e)
        {
            // With no path set, Save does nothing rather than ask for a name.
            if (mFileName != null)
                mMusicEngine.saveProject(mFileName);
        }
        private void menuFileSaveAs_Click(object sender, System.EventArgs e)
        {
            string filename    = GuiFileDialog.getSaveFileNameDialog();

            if (filename != null)
            {
                // The new path is remembered, so later plain saves go to it.
                mFileName        = filename;
                mMusicEngine.saveProject(mFileName);
            }
        }
        private void saveAudioAsync()
        {
            // Runs on the worker thread started by menuFileSaveAudio_Click, so both the dialog and
            // the export happen off the UI thread.
            string save_name    = GuiFileDialog.getSaveFileNameDialog("MP3 (*.mp3)|*.mp3|Wavefile (*.wav)|*.wav");

            if (save_name != null)
                mMusicEngine.saveAudio(save_name);
        }
        private void menuFileSaveAudio_Click(object sender, System.EventArgs e)
        {
            System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(saveAudioAsync));
            // The file dialog it shows needs a single-threaded apartment.
            t.SetApartmentState(System.Threading.ApartmentState.STA);
            // The form keeps handling messages while the dialog and the audio export run on this
            // thread.
            t.Start();
        }
        private void menuViewInstruments_Click(object sender, System.EventArgs e)
        {
        }
        private void setZoomHoriz(int delta)
        {
            mZoomHoriz      += delta;
            // Example: at 6, a minus step gives 5, which is raised back to 6; plus steps have no
            // upper bound.
            if (mZoomHoriz < 6)
                mZoomHoriz = 6;
				
            // Settings are updated first, then the pattern style pool is destroyed, then the
            // tracks are resized, so resizeAll runs against the new grid width with an emptied
            // pool.
            GuiSettings.me().setGridWidthHeight(mZoomHoriz, GuiSettings.me().getGridHeight());	
            GuiStyleManager.mePattern().destroyPool();
            mTrackContainer.resizeAll();

        }
        /// <summary>
        /// Static so it works through MusicEngineAccess rather than through this form's fields.
        /// </summary>
        public static void deleteTrackSelected()
        {
            GuiTrackContainer track_container = MusicEngineAccess.me().getTrackContainer();
            int idx     = track_container.getIdxSelected();

            // An index of -1 means nothing is selected. Confirmation is asked only for a track
            // that has content, and answering No leaves everything unchanged.
            if (-1 != idx && !track_container.getTrackPatternContainer().getTrack(idx).isEmpty())
            {
                DialogResult dr = MessageBox.Show("Delete the seleted track - Are you sure?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (dr == DialogResult.No) return;
            }

            if (-1 != idx)
            {
                // All track views are destroyed before the engine removes the track, and update()
                // then rebuilds the views, so view positions cannot go stale against the shortened
                // list.
                track_container.destroyAll();
                MusicEngineAccess.me().engine().getTracks().removeElement(idx);
                MusicEngineAccess.me().update();

            }
        }
        private void toolBarMain_ButtonClick(GuiButtonOwnerDraw sender, int idx)
        {
            // Cases match the addButton order in InitButtonBox.
            switch(idx)
            {
                case 0:
                    MusicEngineAccess.me().engine().Player.play();
                    break;
                case 1:
                    MusicEngineAccess.me().engine().Player.stop();
                    break;
                // Stops playback and then resets the player.
                case 2:
                    // rewind
                    MusicEngineAccess.me().engine().Player.stop();
                    MusicEngineAccess.me().engine().Player.reset();
                    break;
                case 3:
                    // new Track
                    dradevex.music.Track track_added = mMusicEngine.getTracks().addElement();
                    mTrackContainer.add(track_added);
                    break;
                case 4:
                    deleteTrackSelected();
                    break;
                // Zoom buttons change the grid width by one step in each direction; setZoomHoriz
                // clamps the lower end.
                case 5:
                    setZoomHoriz(-1);
                    break;
                case 6:
                    setZoomHoriz(1);
                    break;
                default:
                    System.Console.WriteLine("Error: toolBarMain_ButtonClick: Handler code not implemented!");
                    break;
            }
        }
        private void updateSizes()
        {
            // Returns until both select panels exist and the client area is larger than 100 in
            // each dimension.
            if (mInstrumentSelect == null || mPatternSelect == null)
                return;
            if (ClientSize.Width > 100)
            {
                if (ClientSize.Height > 100)
                {
                    int  borderBetween = 2;
                    switch (mMode)
                    {							
                        case eAlignmentMode.TOP:
                        {
                            // Keeps the two panels' width ratio while filling the available width.
                            // For example, widths 300 and 100 give a ratio of 0.75, so an
                            // available width of 800 becomes 600 and 200.
                            double w_ratio     = (double)mInstrumentSelect.Width / (double)(mInstrumentSelect.Width + mPatternSelect.Width);
                            int width      = ClientSize.Width - 2 * borderBetween - mInstrumentSelect.Location.X;
                            mInstrumentSelect.Width     = (int)(width * w_ratio);
                            mPatternSelect.Width        = (int)(width * (1-w_ratio));

                            mInstrumentSelect.Location     = new System.Drawing.Point(borderBetween, mInstrumentSelect.Location.Y);
                            mPatternSelect.Location        = new System.Drawing.Point(mInstrumentSelect.Location.X + mInstrumentSelect.Width + borderBetween, mPatternSelect.Location.Y);
                            mTrackContainerRoundPanel.Location= new System.Drawing.Point(borderBetween, mTrackContainerRoundPanel.Location.Y);
                            mTrackContainerRoundPanel.Size    = new System.Drawing.Size(width, ClientRectangle.Height - borderBetween - mTrackContainerRoundPanel.Location.Y);                            
                        }
                        break;							
                        case eAlignmentMode.LEFT:
                        {
                            // In this mode both select panels get a fixed width of 200 and are
                            // stacked vertically; the track panel takes the remaining width to
                            // their right.
                            int width      = 200;
                            double h_ratio     = (double)mInstrumentSelect.Height / (double)(mInstrumentSelect.Width + mPatternSelect.Height);
                            int height      = ClientSize.Height - 2 * borderBetween - mInstrumentSelect.Location.Y;
                            mInstrumentSelect.Width     = width;
                            mInstrumentSelect.Height    = (int)(height*h_ratio);
                            mPatternSelect.Width        = width;
                            mPatternSelect.Height       = (int)(height*(1-h_ratio));
                            mInstrumentSelect.Location     = new System.Drawing.Point(borderBetween, mInstrumentSelect.Location.Y);
                            mPatternSelect.Location        = new System.Drawing.Point(borderBetween, mInstrumentSelect.Location.Y + mInstrumentSelect.Height + borderBetween);
                            mTrackContainerRoundPanel.Location= new System.Drawing.Point(mInstrumentSelect.Location.X + mInstrumentSelect.Width + borderBetween, mInstrumentSelect.Location.Y);
                            mTrackContainerRoundPanel.Size    = new System.Drawing.Size(ClientSize.Width - 2 * borderBetween - mTrackContainerRoundPanel.Location.X, ClientRectangle.Height - borderBetween - mTrackContainerRoundPanel.Location.Y);
                        }
                        break;
                        default:
                            break;
                    }
                }
            }
        }
        #endregion
        public void OnSplitterMoved(Object sender, SplitterEventArgs e)
        {
            // Moving the splitter resizes the instrument panel, so its children are repainted.
            mInstrumentSelect.InvalidateChilds();
        }

        // overrides
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            
            // The stretched background is rebuilt for the new size, and the whole form is
            // invalidated so it repaints with it.
            updateBackgroundImage();
            Invalidate();
        }
		
        /// <summary>
        /// returns the selected track
        /// </summary>
        public dradevex.music.Track getSelectedMETrack()
        {
            return mTrackContainer.getSelectedMETrack();
        }
        /// <summary>
        /// returns the instrument 
        /// </summary>
        public GuiTrackInstrument getSelectedInstrument()
        {
            return mTrackContainer.getTrackInstrContainer().getSelectedTrack();
        }
    }
}
