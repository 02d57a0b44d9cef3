/*
 * Runs a desktop client window that shows a remote user interface supplied by a RemoteUIService
 * and plays the media that service asks for in an embedded Windows Media Player control. Keyboard,
 * mouse and app-command input on the form, the player and the toolbar buttons is forwarded to the
 * service, and the service's events drive the player, the wait icon, the LCD text, the channel
 * selector and the connection and channel list forms. Player state changes, volume and position
 * are reported back to the service, so the remote side keeps a mirror of the local playback.
 * Changing the image encoding calls Stop and then Start to rebuild the service, and Stop removes
 * every handler before disposing the service.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Intel.UPNP.RUI;
using Intel.Utilities;
using WMPLib;

namespace RemoteUIClient
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		private LcdDisplay lcddisplay;
		private ConnectionStackForm connectionStackForm;
		private ChannelListForm  channelListForm;
		private RemoteControlForm remoteControlForm;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Countdown in panelHideTimer ticks (one per second) before the toolbar panel is hidden; 0
		/// means hide on the next tick.
		/// </summary>
		private int cursorMoveStepper;
		private bool cursorHidden;
		private Point cursorPosition;
		private ChannelSelector channelSelector;
		private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer;
		/// <summary>
		/// Last metadata string sent to the service, kept so the same title and duration are not
		/// sent twice.
		/// </summary>
		private string mediadidl;
		private Hashtable ConnectionTable;
		private int imageEncoding;  // 1 - Jpeg, 2 - PNG, 3 - BMP, 4 - GIF, 5 - TIFF
		private RemoteUIService remotedSurface;
		/// <summary>
		/// Maps each dynamically built channel menu item to its RemoteChannelInfo so
		/// changeChannelSink can find the channel from the clicked sender.
		/// </summary>
		private Hashtable channelsMenuTable;
		private bool fullscreen;
		/// <summary>
		/// Client size that F12 restores after the menu bar is toggled and that the full-screen
		/// sentinel bounds expand to.
		/// </summary>
		private System.Drawing.Size clientArea;
		private MainMenu mainMenu;
		private MenuItem menuItem1;
		private MenuItem menuItem5;
		private MenuItem televisionMenuItem;
		private MenuItem ipaqMenuItem;
		private MenuItem fullScreenMenuItem;
		private MenuItem menuItem2;
		private MenuItem exitMenuItem;
		private MenuItem menuItem7;
		private MenuItem channelsMenuItem;
		private MenuItem menuItem8;
		private MenuItem menuItem9;
		private MenuItem menuItem10;
		private MenuItem menuItem6;
		private MenuItem jpegEncodingMenuItem;
		private MenuItem pngEncodingMenuItem;
		private MenuItem bmpEncodingMenuItem;
		private MenuItem gifEncodingMenuItem;
		private MenuItem tiffEncodingMenuItem;
		private MenuItem menuItem11;
		private MenuItem lcdDisplayMenuItem;
		private SaveFileDialog saveImageFileDialog;
		private MenuItem saveImageMenuItem;
		private MenuItem helpMenuItem;
		private MenuItem highDefinitionMenuItem;
		private MenuItem connectionStackMenuItem;
		private MenuItem uiListingMenuItem;
		private MenuItem menuItem4;
		private MenuItem debugMenuItem;
		private MenuItem forceRepaintMenuItem;
		private MenuItem updateDebugModeMenuItem;
		private MenuItem xrtDebugMenuItem;
		private PictureBox waitPictureBox;
		private MenuItem hidePlayerControlsMenuItem;
		private Timer mediaPositionTimer;
		private MenuItem menuItem3;
		private MenuItem playMenuItem;
		private MenuItem pauseMenuItem;
		private MenuItem stopMenuItem;
		private MenuItem remoteControlMenuItem;
		private Panel remoteControlPanel;
		private Button channelDownButton;
		private Button channelUpButton;
		private Button myTelevisionButton;
		private Button myVideosButton;
		private Button myMusicButton;
		private Button myPicturesButton;
		private Button homeButton;
		private Button muteButton;
		private Button volumeDown;
		private Button volumeUpButton;
		private Button infoButton;
		private Button recordButton;
		private Button stopButton;
		private Button pauseButton;
		private Button nextTrackButton;
		private Button prevTrackButton;
		private ToolTip toolTip;
		private Button forwardButton;
		private Button backButton;
		private Button playButton;
		private Timer panelHideTimer;
		private MenuItem enableToolBarMenuItem;
		private MenuItem menuItem13;
		private MenuItem disconnectAllMenuItem;
		private MediaControl mediaControl;

		/// <summary>
		/// Releases designer components, then the service and the player control; remotedSurface
		/// can already be null here because Stop and MainForm_Closing both null it after disposing.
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

            if (remotedSurface != null)
            {
                remotedSurface.Dispose();
                remotedSurface = null;
            }

            axWindowsMediaPlayer.Dispose();
            axWindowsMediaPlayer = null;

		}


		/// <summary>
		/// Builds the menus, the hidden media player, the hidden wait icon, the top-docked toolbar
		/// panel and the two timers. The player's ActiveX state is loaded between BeginInit and
		/// EndInit, and layout is suspended until every control is added. Every toolbar button
		/// routes KeyPress, KeyUp and KeyDown to the form's handlers, so keys still reach the
		/// remote side while a button has focus. panelHideTimer starts enabled, so the toolbar
		/// countdown runs from launch.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RemoteUIClient.MainForm));
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.disconnectAllMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.jpegEncodingMenuItem = new System.Windows.Forms.MenuItem();
            this.pngEncodingMenuItem = new System.Windows.Forms.MenuItem();
            this.bmpEncodingMenuItem = new System.Windows.Forms.MenuItem();
            this.gifEncodingMenuItem = new System.Windows.Forms.MenuItem();
            this.tiffEncodingMenuItem = new System.Windows.Forms.MenuItem();
            this.saveImageMenuItem = new System.Windows.Forms.MenuItem();
            this.forceRepaintMenuItem = new System.Windows.Forms.MenuItem();
            this.updateDebugModeMenuItem = new System.Windows.Forms.MenuItem();
            this.hidePlayerControlsMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.exitMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.enableToolBarMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.fullScreenMenuItem = new System.Windows.Forms.MenuItem();
            this.highDefinitionMenuItem = new System.Windows.Forms.MenuItem();
            this.televisionMenuItem = new System.Windows.Forms.MenuItem();
            this.ipaqMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.lcdDisplayMenuItem = new System.Windows.Forms.MenuItem();
            this.connectionStackMenuItem = new System.Windows.Forms.MenuItem();
            this.uiListingMenuItem = new System.Windows.Forms.MenuItem();
            this.remoteControlMenuItem = new System.Windows.Forms.MenuItem();
            this.channelsMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.playMenuItem = new System.Windows.Forms.MenuItem();
            this.pauseMenuItem = new System.Windows.Forms.MenuItem();
            this.stopMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.helpMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.debugMenuItem = new System.Windows.Forms.MenuItem();
            this.xrtDebugMenuItem = new System.Windows.Forms.MenuItem();
            this.saveImageFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.axWindowsMediaPlayer = new AxWMPLib.AxWindowsMediaPlayer();
            this.waitPictureBox = new System.Windows.Forms.PictureBox();
            this.mediaPositionTimer = new System.Windows.Forms.Timer(this.components);
            this.remoteControlPanel = new System.Windows.Forms.Panel();
            this.channelUpButton = new System.Windows.Forms.Button();
            this.myTelevisionButton = new System.Windows.Forms.Button();
            this.myVideosButton = new System.Windows.Forms.Button();
            this.myMusicButton = new System.Windows.Forms.Button();
            this.myPicturesButton = new System.Windows.Forms.Button();
            this.homeButton = new System.Windows.Forms.Button();
            this.muteButton = new System.Windows.Forms.Button();
            this.volumeDown = new System.Windows.Forms.Button();
            this.volumeUpButton = new System.Windows.Forms.Button();
            this.infoButton = new System.Windows.Forms.Button();
            this.recordButton = new System.Windows.Forms.Button();
            this.stopButton = new System.Windows.Forms.Button();
            this.pauseButton = new System.Windows.Forms.Button();
            this.nextTrackButton = new System.Windows.Forms.Button();
            this.prevTrackButton = new System.Windows.Forms.Button();
            this.forwardButton = new System.Windows.Forms.Button();
            this.backButton = new System.Windows.Forms.Button();
            this.playButton = new System.Windows.Forms.Button();
            this.channelDownButton = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panelHideTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer)).BeginInit();
            this.remoteControlPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.menuItem1);
            this.mainMenu.MenuItems.Add(this.menuItem5);
            this.mainMenu.MenuItems.Add(this.channelsMenuItem);
            this.mainMenu.MenuItems.Add(this.menuItem3);
            this.mainMenu.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.menuItem10,
                                                                                      this.disconnectAllMenuItem,
                                                                                      this.menuItem7,
                                                                                      this.menuItem6,
                                                                                      this.saveImageMenuItem,
                                                                                      this.forceRepaintMenuItem,
                                                                                      this.updateDebugModeMenuItem,
                                                                                      this.hidePlayerControlsMenuItem,
                                                                                      this.menuItem9,
                                                                                      this.exitMenuItem});
            this.menuItem1.Text = "&File";
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 0;
            this.menuItem10.Text = "&Disconnect Current";
            this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
            // 
            // disconnectAllMenuItem
            // 
            this.disconnectAllMenuItem.Index = 1;
            this.disconnectAllMenuItem.Text = "Disconnect &All";
            this.disconnectAllMenuItem.Click += new System.EventHandler(this.disconnectAllMenuItem_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 2;
            this.menuItem7.Text = "&Close All AV Connections";
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 3;
            this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.jpegEncodingMenuItem,
                                                                                      this.pngEncodingMenuItem,
                                                                                      this.bmpEncodingMenuItem,
                                                                                      this.gifEncodingMenuItem,
                                                                                      this.tiffEncodingMenuItem});
            this.menuItem6.Text = "&Image Encoding";
            this.menuItem6.Popup += new System.EventHandler(this.menuItem6_Popup);
            // 
            // jpegEncodingMenuItem
            // 
            this.jpegEncodingMenuItem.Index = 0;
            this.jpegEncodingMenuItem.Text = "JPEG";
            this.jpegEncodingMenuItem.Click += new System.EventHandler(this.jpegEncodingMenuItem_Click);
            // 
            // pngEncodingMenuItem
            // 
            this.pngEncodingMenuItem.Index = 1;
            this.pngEncodingMenuItem.Text = "PNG";
            this.pngEncodingMenuItem.Click += new System.EventHandler(this.pngEncodingMenuItem_Click);
            // 
            // bmpEncodingMenuItem
            // 
            this.bmpEncodingMenuItem.Index = 2;
            this.bmpEncodingMenuItem.Text = "BMP";
            this.bmpEncodingMenuItem.Click += new System.EventHandler(this.bmpEncodingMenuItem_Click);
            // 
            // gifEncodingMenuItem
            // 
            this.gifEncodingMenuItem.Index = 3;
            this.gifEncodingMenuItem.Text = "GIF";
            this.gifEncodingMenuItem.Click += new System.EventHandler(this.gifEncodingMenuItem_Click);
            // 
            // tiffEncodingMenuItem
            // 
            this.tiffEncodingMenuItem.Index = 4;
            this.tiffEncodingMenuItem.Text = "TIFF";
            this.tiffEncodingMenuItem.Click += new System.EventHandler(this.tiffEncodingMenuItem_Click);
            // 
            // saveImageMenuItem
            // 
            this.saveImageMenuItem.Index = 4;
            this.saveImageMenuItem.Text = "Save Image...";
            this.saveImageMenuItem.Click += new System.EventHandler(this.saveImageMenuItem_Click);
            // 
            // forceRepaintMenuItem
            // 
            this.forceRepaintMenuItem.Index = 5;
            this.forceRepaintMenuItem.Text = "&Force Display Repaint";
            this.forceRepaintMenuItem.Click += new System.EventHandler(this.forceRepaintMenuItem_Click);
            // 
            // updateDebugModeMenuItem
            // 
            this.updateDebugModeMenuItem.Index = 6;
            this.updateDebugModeMenuItem.Text = "I&mageDraw Debug Mode";
            this.updateDebugModeMenuItem.Click += new System.EventHandler(this.updateDebugModeMenuItem_Click);
            // 
            // hidePlayerControlsMenuItem
            // 
            this.hidePlayerControlsMenuItem.Checked = true;
            this.hidePlayerControlsMenuItem.Index = 7;
            this.hidePlayerControlsMenuItem.Text = "Hide &Player Controls";
            this.hidePlayerControlsMenuItem.Visible = false;
            this.hidePlayerControlsMenuItem.Click += new System.EventHandler(this.hidePlayerControlsMenuItem_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 8;
            this.menuItem9.Text = "-";
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Index = 9;
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 1;
            this.menuItem5.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.enableToolBarMenuItem,
                                                                                      this.menuItem13,
                                                                                      this.fullScreenMenuItem,
                                                                                      this.highDefinitionMenuItem,
                                                                                      this.televisionMenuItem,
                                                                                      this.ipaqMenuItem,
                                                                                      this.menuItem11,
                                                                                      this.lcdDisplayMenuItem,
                                                                                      this.connectionStackMenuItem,
                                                                                      this.uiListingMenuItem,
                                                                                      this.remoteControlMenuItem});
            this.menuItem5.Text = "&Screen";
            this.menuItem5.Popup += new System.EventHandler(this.menuItem5_Popup);
            // 
            // enableToolBarMenuItem
            // 
            this.enableToolBarMenuItem.Index = 0;
            this.enableToolBarMenuItem.Shortcut = System.Windows.Forms.Shortcut.F7;
            this.enableToolBarMenuItem.Text = "Enable Tool Bar";
            this.enableToolBarMenuItem.Click += new System.EventHandler(this.enableToolBarMenuItem_Click);
            // 
            // menuItem13
            // 
            this.menuItem13.Index = 1;
            this.menuItem13.Text = "-";
            // 
            // fullScreenMenuItem
            // 
            this.fullScreenMenuItem.Index = 2;
            this.fullScreenMenuItem.Text = "Full Screen";
            this.fullScreenMenuItem.Click += new System.EventHandler(this.fullScreenMenuItem_Click);
            // 
            // highDefinitionMenuItem
            // 
            this.highDefinitionMenuItem.Index = 3;
            this.highDefinitionMenuItem.Text = "Wide Television (848x480)";
            this.highDefinitionMenuItem.Click += new System.EventHandler(this.highDefinitionMenuItem_Click);
            // 
            // televisionMenuItem
            // 
            this.televisionMenuItem.Index = 4;
            this.televisionMenuItem.Text = "Television (640x480)";
            this.televisionMenuItem.Click += new System.EventHandler(this.televisionMenuItem_Click);
            // 
            // ipaqMenuItem
            // 
            this.ipaqMenuItem.Index = 5;
            this.ipaqMenuItem.Text = "iPAQ (240x320)";
            this.ipaqMenuItem.Click += new System.EventHandler(this.ipaqMenuItem_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 6;
            this.menuItem11.Text = "-";
            // 
            // lcdDisplayMenuItem
            // 
            this.lcdDisplayMenuItem.Index = 7;
            this.lcdDisplayMenuItem.Shortcut = System.Windows.Forms.Shortcut.F11;
            this.lcdDisplayMenuItem.Text = "LCD Display";
            this.lcdDisplayMenuItem.Click += new System.EventHandler(this.lcdDisplayMenuItem_Click);
            // 
            // connectionStackMenuItem
            // 
            this.connectionStackMenuItem.Index = 8;
            this.connectionStackMenuItem.Shortcut = System.Windows.Forms.Shortcut.F10;
            this.connectionStackMenuItem.Text = "Connection Stack";
            this.connectionStackMenuItem.Click += new System.EventHandler(this.connectionStackMenuItem_Click);
            // 
            // uiListingMenuItem
            // 
            this.uiListingMenuItem.Index = 9;
            this.uiListingMenuItem.Shortcut = System.Windows.Forms.Shortcut.F9;
            this.uiListingMenuItem.Text = "UI Listing";
            this.uiListingMenuItem.Click += new System.EventHandler(this.uiListingMenuItem_Click);
            // 
            // remoteControlMenuItem
            // 
            this.remoteControlMenuItem.Index = 10;
            this.remoteControlMenuItem.Shortcut = System.Windows.Forms.Shortcut.F8;
            this.remoteControlMenuItem.Text = "&Remote Control Window";
            this.remoteControlMenuItem.Click += new System.EventHandler(this.remoteControlMenuItem_Click);
            // 
            // channelsMenuItem
            // 
            this.channelsMenuItem.Index = 2;
            this.channelsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                             this.menuItem8});
            this.channelsMenuItem.Text = "&UI Listing";
            this.channelsMenuItem.Popup += new System.EventHandler(this.channelsMenuItem_Popup);
            // 
            // menuItem8
            // 
            this.menuItem8.Enabled = false;
            this.menuItem8.Index = 0;
            this.menuItem8.Text = "No Registered UI";
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 3;
            this.menuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.playMenuItem,
                                                                                      this.pauseMenuItem,
                                                                                      this.stopMenuItem});
            this.menuItem3.Text = "&Media Control";
            this.menuItem3.Visible = false;
            // 
            // playMenuItem
            // 
            this.playMenuItem.Index = 0;
            this.playMenuItem.Text = "&Play";
            this.playMenuItem.Click += new System.EventHandler(this.playMenuItem_Click);
            // 
            // pauseMenuItem
            // 
            this.pauseMenuItem.Index = 1;
            this.pauseMenuItem.Text = "P&ause";
            this.pauseMenuItem.Click += new System.EventHandler(this.pauseMenuItem_Click);
            // 
            // stopMenuItem
            // 
            this.stopMenuItem.Index = 2;
            this.stopMenuItem.Text = "&Stop";
            this.stopMenuItem.Click += new System.EventHandler(this.stopMenuItem_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 4;
            this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.helpMenuItem,
                                                                                      this.menuItem4,
                                                                                      this.debugMenuItem,
                                                                                      this.xrtDebugMenuItem});
            this.menuItem2.Text = "&Help";
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.Index = 0;
            this.helpMenuItem.Text = "&Help Topics";
            this.helpMenuItem.Visible = false;
            this.helpMenuItem.Click += new System.EventHandler(this.helpMenuItem_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 1;
            this.menuItem4.Text = "-";
            this.menuItem4.Visible = false;
            // 
            // debugMenuItem
            // 
            this.debugMenuItem.Index = 2;
            this.debugMenuItem.Text = "&Show Debug Information";
            this.debugMenuItem.Click += new System.EventHandler(this.debugMenuItem_Click);
            // 
            // xrtDebugMenuItem
            // 
            this.xrtDebugMenuItem.Index = 3;
            this.xrtDebugMenuItem.Text = "XRT Debug...";
            this.xrtDebugMenuItem.Click += new System.EventHandler(this.xrtDebugMenuItem_Click);
            // 
            // saveImageFileDialog
            // 
            this.saveImageFileDialog.DefaultExt = "jpg";
            this.saveImageFileDialog.FileName = "screen.jpg";
            this.saveImageFileDialog.Filter = "JPEG files|*.jpg";
            this.saveImageFileDialog.Title = "Save Screen Image";
            // 
            // axWindowsMediaPlayer
            // 
            this.axWindowsMediaPlayer.Enabled = true;
            this.axWindowsMediaPlayer.Location = new System.Drawing.Point(8, 8);
            this.axWindowsMediaPlayer.Name = "axWindowsMediaPlayer";
            this.axWindowsMediaPlayer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWindowsMediaPlayer.OcxState")));
            this.axWindowsMediaPlayer.Size = new System.Drawing.Size(248, 184);
            this.axWindowsMediaPlayer.TabIndex = 1;
            this.axWindowsMediaPlayer.Visible = false;
            this.axWindowsMediaPlayer.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(this.axWindowsMediaPlayer_PlayStateChange);
            this.axWindowsMediaPlayer.MediaError += new AxWMPLib._WMPOCXEvents_MediaErrorEventHandler(this.axWindowsMediaPlayer_MediaError);
            this.axWindowsMediaPlayer.MouseDownEvent += new AxWMPLib._WMPOCXEvents_MouseDownEventHandler(this.axWindowsMediaPlayer_MouseDownEvent);
            this.axWindowsMediaPlayer.PositionChange += new AxWMPLib._WMPOCXEvents_PositionChangeEventHandler(this.axWindowsMediaPlayer_PositionChange);
            this.axWindowsMediaPlayer.MouseUpEvent += new AxWMPLib._WMPOCXEvents_MouseUpEventHandler(this.axWindowsMediaPlayer_MouseUpEvent);
            this.axWindowsMediaPlayer.KeyPressEvent += new AxWMPLib._WMPOCXEvents_KeyPressEventHandler(this.axWindowsMediaPlayer_KeyPressEvent);
            this.axWindowsMediaPlayer.KeyUpEvent += new AxWMPLib._WMPOCXEvents_KeyUpEventHandler(this.axWindowsMediaPlayer_KeyUpEvent);
            this.axWindowsMediaPlayer.KeyDownEvent += new AxWMPLib._WMPOCXEvents_KeyDownEventHandler(this.axWindowsMediaPlayer_KeyDownEvent);
            // 
            // waitPictureBox
            // 
            this.waitPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.waitPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.waitPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("waitPictureBox.Image")));
            this.waitPictureBox.Location = new System.Drawing.Point(544, 336);
            this.waitPictureBox.Name = "waitPictureBox";
            this.waitPictureBox.Size = new System.Drawing.Size(66, 66);
            this.waitPictureBox.TabIndex = 2;
            this.waitPictureBox.TabStop = false;
            this.waitPictureBox.Visible = false;
            // 
            // mediaPositionTimer
            // 
            this.mediaPositionTimer.Interval = 1000;
            this.mediaPositionTimer.Tick += new System.EventHandler(this.mediaPositionTimer_Tick);
            // 
            // remoteControlPanel
            // 
            this.remoteControlPanel.BackColor = System.Drawing.Color.DimGray;
            this.remoteControlPanel.Controls.Add(this.channelUpButton);
            this.remoteControlPanel.Controls.Add(this.myTelevisionButton);
            this.remoteControlPanel.Controls.Add(this.myVideosButton);
            this.remoteControlPanel.Controls.Add(this.myMusicButton);
            this.remoteControlPanel.Controls.Add(this.myPicturesButton);
            this.remoteControlPanel.Controls.Add(this.homeButton);
            this.remoteControlPanel.Controls.Add(this.muteButton);
            this.remoteControlPanel.Controls.Add(this.volumeDown);
            this.remoteControlPanel.Controls.Add(this.volumeUpButton);
            this.remoteControlPanel.Controls.Add(this.infoButton);
            this.remoteControlPanel.Controls.Add(this.recordButton);
            this.remoteControlPanel.Controls.Add(this.stopButton);
            this.remoteControlPanel.Controls.Add(this.pauseButton);
            this.remoteControlPanel.Controls.Add(this.nextTrackButton);
            this.remoteControlPanel.Controls.Add(this.prevTrackButton);
            this.remoteControlPanel.Controls.Add(this.forwardButton);
            this.remoteControlPanel.Controls.Add(this.backButton);
            this.remoteControlPanel.Controls.Add(this.playButton);
            this.remoteControlPanel.Controls.Add(this.channelDownButton);
            this.remoteControlPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.remoteControlPanel.Location = new System.Drawing.Point(0, 0);
            this.remoteControlPanel.Name = "remoteControlPanel";
            this.remoteControlPanel.Size = new System.Drawing.Size(630, 32);
            this.remoteControlPanel.TabIndex = 3;
            this.remoteControlPanel.Visible = false;
            // 
            // channelUpButton
            // 
            this.channelUpButton.BackColor = System.Drawing.Color.Aqua;
            this.channelUpButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.channelUpButton.Font = new System.Drawing.Font("Wingdings 3", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
            this.channelUpButton.Location = new System.Drawing.Point(320, 0);
            this.channelUpButton.Name = "channelUpButton";
            this.channelUpButton.Size = new System.Drawing.Size(32, 32);
            this.channelUpButton.TabIndex = 11;
            this.channelUpButton.Text = "\uF070";
            this.toolTip.SetToolTip(this.channelUpButton, "Channel Up");
            this.channelUpButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.channelUpButton.Click += new System.EventHandler(this.channelUpButton_Click);
            this.channelUpButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.channelUpButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // myTelevisionButton
            // 
            this.myTelevisionButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(192)), ((System.Byte)(192)));
            this.myTelevisionButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.myTelevisionButton.Font = new System.Drawing.Font("Webdings", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
            this.myTelevisionButton.Location = new System.Drawing.Point(608, 0);
            this.myTelevisionButton.Name = "myTelevisionButton";
            this.myTelevisionButton.Size = new System.Drawing.Size(32, 32);
            this.myTelevisionButton.TabIndex = 19;
            this.myTelevisionButton.Text = "\uF0BE";
            this.toolTip.SetToolTip(this.myTelevisionButton, "My Television");
            this.myTelevisionButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.myTelevisionButton.Click += new System.EventHandler(this.myTelevisionButton_Click);
            this.myTelevisionButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.myTelevisionButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // myVideosButton
            // 
            this.myVideosButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(192)), ((System.Byte)(192)));
            this.myVideosButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.myVideosButton.Font = new System.Drawing.Font("Webdings", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
            this.myVideosButton.Location = new System.Drawing.Point(576, 0);
            this.myVideosButton.Name = "myVideosButton";
            this.myVideosButton.Size = new System.Drawing.Size(32, 32);
            this.myVideosButton.TabIndex = 18;
            this.myVideosButton.Text = "\uF0B8";
            this.toolTip.SetToolTip(this.myVideosButton, "My Videos");
            this.myVideosButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.myVideosButton.Click += new System.EventHandler(this.myVideosButton_Click);
            this.myVideosButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.myVideosButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // myMusicButton
            // 
            this.myMusicButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(192)), ((System.Byte)(192)));
            this.myMusicButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.myMusicButton.Font = new System.Drawing.Font("Webdings", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
            this.myMusicButton.Location = new System.Drawing.Point(544, 0);
            this.myMusicButton.Name = "myMusicButton";
            this.myMusicButton.Size = new System.Drawing.Size(32, 32);
            this.myMusicButton.TabIndex = 17;
            this.myMusicButton.Text = "\uF0B3";
            this.toolTip.SetToolTip(this.myMusicButton, "My Music");
            this.myMusicButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.myMusicButton.Click += new System.EventHandler(this.myMusicButton_Click);
            this.myMusicButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.myMusicButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // myPicturesButton
            // 
            this.myPicturesButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(192)), ((System.Byte)(192)));
            this.myPicturesButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.myPicturesButton.Font = new System.Drawing.Font("Webdings", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
            this.myPicturesButton.Location = new System.Drawing.Point(512, 0);
            this.myPicturesButton.Name = "myPicturesButton";
            this.myPicturesButton.Size = new System.Drawing.Size(32, 32);
            this.myPicturesButton.TabIndex = 16;
            this.myPicturesButton.Text = "\uF0B5";
            this.toolTip.SetToolTip(this.myPicturesButton, "My Pictures");
            this.myPicturesButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.myPicturesButton.Click += new System.EventHandler(this.myPicturesButton_Click);
            this.myPicturesButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.myPicturesButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // homeButton
            // 
            this.homeButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.homeButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.homeButton.Font = new System.Drawing.Font("Webdings", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
            this.homeButton.Location = new System.Drawing.Point(0, 0);
            this.homeButton.Name = "homeButton";
            this.homeButton.Size = new System.Drawing.Size(32, 32);
            this.homeButton.TabIndex = 1;
            this.homeButton.Text = "\uF048";
            this.toolTip.SetToolTip(this.homeButton, "Home");
            this.homeButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.homeButton.Click += new System.EventHandler(this.homeButton_Click);
            this.homeButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.homeButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // muteButton
            // 
            this.muteButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(192)), ((System.Byte)(192)));
            this.muteButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.muteButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.muteButton.Location = new System.Drawing.Point(464, 0);
            this.muteButton.Name = "muteButton";
            this.muteButton.Size = new System.Drawing.Size(48, 32);
            this.muteButton.TabIndex = 15;
            this.muteButton.Text = "Mute";
            this.toolTip.SetToolTip(this.muteButton, "Mute");
            this.muteButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.muteButton.Click += new System.EventHandler(this.muteButton_Click);
            this.muteButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.muteButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // volumeDown
            // 
            this.volumeDown.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(192)), ((System.Byte)(192)));
            this.volumeDown.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.volumeDown.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.volumeDown.Location = new System.Drawing.Point(424, 0);
            this.volumeDown.Name = "volumeDown";
            this.volumeDown.Size = new System.Drawing.Size(40, 32);
            this.volumeDown.TabIndex = 14;
            this.volumeDown.Text = "V-";
            this.toolTip.SetToolTip(this.volumeDown, "Volume Down");
            this.volumeDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.volumeDown.Click += new System.EventHandler(this.volumeDown_Click);
            this.volumeDown.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.volumeDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // volumeUpButton
            // 
            this.volumeUpButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(192)), ((System.Byte)(192)));
            this.volumeUpButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.volumeUpButton.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.volumeUpButton.Location = new System.Drawing.Point(384, 0);
            this.volumeUpButton.Name = "volumeUpButton";
            this.volumeUpButton.Size = new System.Drawing.Size(40, 32);
            this.volumeUpButton.TabIndex = 13;
            this.volumeUpButton.Text = "V+";
            this.toolTip.SetToolTip(this.volumeUpButton, "Volume Up");
            this.volumeUpButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.volumeUpButton.Click += new System.EventHandler(this.volumeUpButton_Click);
            this.volumeUpButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.volumeUpButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // infoButton
            // 
            this.infoButton.BackColor = System.Drawing.Color.Aqua;
            this.infoButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.infoButton.Font = new System.Drawing.Font("Webdings", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
            this.infoButton.Location = new System.Drawing.Point(288, 0);
            this.infoButton.Name = "infoButton";
            this.infoButton.Size = new System.Drawing.Size(32, 32);
            this.infoButton.TabIndex = 10;
            this.infoButton.Text = "i";
            this.toolTip.SetToolTip(this.infoButton, "Information");
            this.infoButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.infoButton.Click += new System.EventHandler(this.infoButton_Click);
            this.infoButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.infoButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // recordButton
            // 
            this.recordButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.recordButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.recordButton.Font = new System.Drawing.Font("Webdings", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
            this.recordButton.Location = new System.Drawing.Point(128, 0);
            this.recordButton.Name = "recordButton";
            this.recordButton.Size = new System.Drawing.Size(32, 32);
            this.recordButton.TabIndex = 5;
            this.recordButton.Text = "\uF03D";
            this.toolTip.SetToolTip(this.recordButton, "Record");
            this.recordButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.recordButton.Click += new System.EventHandler(this.recordButton_Click);
            this.recordButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.recordButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // stopButton
            // 
            this.stopButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.stopButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.stopButton.Font = new System.Drawing.Font("Webdings", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
            this.stopButton.Location = new System.Drawing.Point(96, 0);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(32, 32);
            this.stopButton.TabIndex = 4;
            this.stopButton.Text = "\uF03C";
            this.toolTip.SetToolTip(this.stopButton, "Stop");
            this.stopButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
            this.stopButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.stopButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // pauseButton
            // 
            this.pauseButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.pauseButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.pauseButton.Font = new System.Drawing.Font("Webdings", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
            this.pauseButton.Location = new System.Drawing.Point(64, 0);
            this.pauseButton.Name = "pauseButton";
            this.pauseButton.Size = new System.Drawing.Size(32, 32);
            this.pauseButton.TabIndex = 3;
            this.pauseButton.Text = "\uF03B";
            this.toolTip.SetToolTip(this.pauseButton, "Pause");
            this.pauseButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.pauseButton.Click += new System.EventHandler(this.pauseButton_Click);
            this.pauseButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.pauseButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // nextTrackButton
            // 
            this.nextTrackButton.BackColor = System.Drawing.Color.Aqua;
            this.nextTrackButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.nextTrackButton.Font = new System.Drawing.Font("Webdings", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
            this.nextTrackButton.Location = new System.Drawing.Point(256, 0);
            this.nextTrackButton.Name = "nextTrackButton";
            this.nextTrackButton.Size = new System.Drawing.Size(32, 32);
            this.nextTrackButton.TabIndex = 9;
            this.nextTrackButton.Text = "\uF03A";
            this.toolTip.SetToolTip(this.nextTrackButton, "Next Track");
            this.nextTrackButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.nextTrackButton.Click += new System.EventHandler(this.nextTrackButton_Click);
            this.nextTrackButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.nextTrackButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // prevTrackButton
            // 
            this.prevTrackButton.BackColor = System.Drawing.Color.Aqua;
            this.prevTrackButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.prevTrackButton.Font = new System.Drawing.Font("Webdings", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
            this.prevTrackButton.Location = new System.Drawing.Point(160, 0);
            this.prevTrackButton.Name = "prevTrackButton";
            this.prevTrackButton.Size = new System.Drawing.Size(32, 32);
            this.prevTrackButton.TabIndex = 6;
            this.prevTrackButton.Text = "\uF039";
            this.toolTip.SetToolTip(this.prevTrackButton, "Previous Track");
            this.prevTrackButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.prevTrackButton.Click += new System.EventHandler(this.prevTrackButton_Click);
            this.prevTrackButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.prevTrackButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // forwardButton
            // 
            this.forwardButton.BackColor = System.Drawing.Color.Aqua;
            this.forwardButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.forwardButton.Font = new System.Drawing.Font("Webdings", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
            this.forwardButton.Location = new System.Drawing.Point(224, 0);
            this.forwardButton.Name = "forwardButton";
            this.forwardButton.Size = new System.Drawing.Size(32, 32);
            this.forwardButton.TabIndex = 8;
            this.forwardButton.Text = "\uF038";
            this.toolTip.SetToolTip(this.forwardButton, "Forward");
            this.forwardButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.forwardButton.Click += new System.EventHandler(this.forwardButton_Click);
            this.forwardButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.forwardButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // backButton
            // 
            this.backButton.BackColor = System.Drawing.Color.Aqua;
            this.backButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.backButton.Font = new System.Drawing.Font("Webdings", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
            this.backButton.Location = new System.Drawing.Point(192, 0);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(32, 32);
            this.backButton.TabIndex = 7;
            this.backButton.Text = "\uF037";
            this.toolTip.SetToolTip(this.backButton, "Back");
            this.backButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            this.backButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.backButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // playButton
            // 
            this.playButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.playButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.playButton.Font = new System.Drawing.Font("Webdings", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
            this.playButton.Location = new System.Drawing.Point(32, 0);
            this.playButton.Name = "playButton";
            this.playButton.Size = new System.Drawing.Size(32, 32);
            this.playButton.TabIndex = 2;
            this.playButton.Text = "\uF034";
            this.toolTip.SetToolTip(this.playButton, "Play");
            this.playButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.playButton.Click += new System.EventHandler(this.playButton_Click);
            this.playButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.playButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // channelDownButton
            // 
            this.channelDownButton.BackColor = System.Drawing.Color.Aqua;
            this.channelDownButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.channelDownButton.Font = new System.Drawing.Font("Wingdings 3", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
            this.channelDownButton.Location = new System.Drawing.Point(352, 0);
            this.channelDownButton.Name = "channelDownButton";
            this.channelDownButton.Size = new System.Drawing.Size(32, 32);
            this.channelDownButton.TabIndex = 12;
            this.channelDownButton.Text = "\uF071";
            this.toolTip.SetToolTip(this.channelDownButton, "Channel Down");
            this.channelDownButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.channelDownButton.Click += new System.EventHandler(this.channelDownButton_Click);
            this.channelDownButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.channelDownButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // panelHideTimer
            // 
            this.panelHideTimer.Enabled = true;
            this.panelHideTimer.Interval = 1000;
            this.panelHideTimer.Tick += new System.EventHandler(this.panelHideTimer_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(630, 423);
            this.Controls.Add(this.remoteControlPanel);
            this.Controls.Add(this.waitPictureBox);
            this.Controls.Add(this.axWindowsMediaPlayer);
            this.Cursor = System.Windows.Forms.Cursors.Cross;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Menu = this.mainMenu;
            this.Name = "MainForm";
            this.Text = "Contoso Remote UI Client";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.Closed += new System.EventHandler(this.MainForm_Closed);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer)).EndInit();
            this.remoteControlPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		[STAThread]
		static void Main(string[] args)
		{
			// Stays false unless one of the two accepted switches appears anywhere in the argument
			// list.
			bool fullscreen = false;
			// Parse the command-line arguments
			if (args.Length > 0)
			{
				for (int i = 0 ; i < args.Length ; ++i)
				{
					// IsInterned returns the interned string or null; the switch compares by
					// value, so unknown arguments, null included, match no case and are ignored.
					switch (String.IsInterned( args[i] ) )
					{
						case "/fullscreen":
						case "-fullscreen":
							fullscreen = true;
							break;
					}
				}
			}

			Application.Run(new MainForm(fullscreen));
		}

		private void SafeMediaPlayerSafeSetBounds(int x, int y, int w, int h)
		{
			// Invoke runs the resize on the thread that owns the form and waits for it to finish,
			// whichever thread the caller is on.
			this.Invoke(new MediaPlayerResizeHandler(this.MediaPlayerSafeSetBoundsEx),new object[]{x,y,w,h});
		}

		private void MediaPlayerSafeSetBoundsEx(int x, int y, int w, int h)
		{
			// A zero width hides both the player and the media control and skips the bounds logic
			// entirely.
			if(w==0)
			{
				this.axWindowsMediaPlayer.Visible = false;
                this.axWindowsMediaPlayer.Width = 0;
                this.mediaControl.Visible = false;
                this.mediaControl.Width = 0;
				return;
			}
			
			int new_x = x;
			int new_y = y;
			int new_w = w;
			int new_h = h;

			// (-1,-1,-1,-1) and (65535,65535,65535,65535) mean fullscreen
			if((x==-1 && y==-1 && w==-1 && h==-1) || (x==65535 && y==65535 && w==65535 && h==65535))
			{
				// Full-screen sentinels become the whole client area; with a 630x423 client,
				// (-1,-1,-1,-1) becomes (0,0,630,423) and takes the full-screen branch below.
				new_x = x = 0;
				new_y = y = 0;
				new_w = w = clientArea.Width;
				new_h = h = clientArea.Height;
			}
			
			// Any rectangle other than the exact client area insets the player by 3 pixels on each
			// side inside the media control; for example (100,50,320,240) leaves the control there
			// and puts the player at (103,53,314,234).
			if(x!=0 || y!=0 || w!=clientArea.Width || h!=clientArea.Height)
			{
				// Incase MediaControl is present
				new_x = x + 3;
				new_y = y + 3;
				new_w = w - (3*2);
				new_h = h - (3*2);
				mediaControl.MediaFullScreen = false;
			}
			else
			{
				mediaControl.MediaFullScreen = true;
			}

			this.mediaControl.SetBounds(x,y,w,h);
			this.axWindowsMediaPlayer.SetBounds(new_x,new_y,new_w,new_h,BoundsSpecified.All);

			this.mediaControl.Visible = true;
			// The player is shown only while it is actually playing;
			// axWindowsMediaPlayer_PlayStateChange toggles it as the state changes later.
			this.axWindowsMediaPlayer.Visible = (this.axWindowsMediaPlayer.playState==WMPPlayState.wmppsPlaying);

		}

		private void SafeMediaPlayerVisible(bool visible)
		{
			// Same Invoke pattern as SafeMediaPlayerSafeSetBounds, used from the play-state
			// handler.
			this.Invoke(new MediaPlayerVisibleHandler(this.MediaPlayerVisibleHandlerEx),new object[]{visible});
		}
		private void MediaPlayerVisibleHandlerEx(bool visible)
		{
			this.axWindowsMediaPlayer.Visible = visible;
		}


		private void SafeWaitIconVisible(bool visible)
		{
			// Marshals the wait icon's visibility to the form's thread, since
			// OnSurfaceAllocateSink may run elsewhere.
			this.Invoke(new MediaWaitIconHandler(this.MediaWaitIconHandlerEx),new object[]{visible});
		}
		private void MediaWaitIconHandlerEx(bool visible)
		{
			this.waitPictureBox.Visible = visible;
		}




		private void MainForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		private void MainForm_Closed(object sender, System.EventArgs e)
		{
		}

		private void MainForm_Load(object sender, System.EventArgs e)
		{
			Start();
		}

		private void ChannelsChangedSink(Object sender, EventArgs e)
		{
			// The list form also gets the update id, while the selector only gets the list; the
			// selector is focused before it is refreshed.
			channelListForm.UpdateChannelList(remotedSurface.GetChannelUpdateId(),remotedSurface.GetChannelList());
			this.channelSelector.Focus();
			channelSelector.UpdateChannelList(remotedSurface.GetChannelList());
		}

		private void StateChangedSink(Object sender, EventArgs e)
		{
			this.waitPictureBox.Visible = false;

			if (remotedSurface == null || remotedSurface.Connected == false)
			{
				// When disconnected, the channel selector covers the whole client area and a
				// zero-width allocation hides the player and media control.
				this.lcddisplay.LcdText = "Waiting for PC...";
				this.channelSelector.SetBounds(0,0,ClientRectangle.Width,ClientRectangle.Height);
				this.channelSelector.Visible = true;
				SafeMediaPlayerSafeSetBounds(0,0,0,0);
			}
			else
			{
				this.lcddisplay.LcdText = "Connected.";
				this.channelSelector.Visible = false;
			}

			// This runs in both the connected and the disconnected branch, while there is a service.
			if (this.remotedSurface != null)
				this.connectionStackForm.UpdateConnectionList(this.remotedSurface.GetConnectionUpdateId(),this.remotedSurface.GetConnectionsList());
		}

		private void CustomCommandSink(RemoteUIService sender, ushort command, byte[] data ,int length)
		{
			switch(command)
			{
				case 20001:
				{
					System.Text.UTF8Encoding encoding=new System.Text.UTF8Encoding();
					// The first 4 bytes of the payload are skipped and the rest is decoded as
					// UTF-8; a length of 10 yields 6 bytes of text. Commands other than this one
					// are ignored.
					String txt = encoding.GetString(data,4,length-4);
					this.lcddisplay.LcdText = txt;
					break;
				}
			}
		}




		/// <summary>
		/// Surface 1 positions the player, surface 2 toggles the wait icon by W being nonzero, and
		/// surface 3 sets MediaSelected from X being nonzero; other ids are ignored.
		/// </summary>
		private void OnSurfaceAllocateSink(RemoteUIService sender, int surfaceId, int X, int Y, int W, int H)
		{
			// MediaPlayer
			if(surfaceId==1)
			{
				SafeMediaPlayerSafeSetBounds(X,Y,W,H);
			}
			// Wait Icon
			if(surfaceId==2)
			{
				SafeWaitIconVisible((W!=0));
			}
			if(surfaceId==3)
			{
				mediaControl.MediaSelected = (X != 0);
			}
		}


		/// <summary>
		/// Resends the player's full state when the service asks for a repaint: media type (1
		/// audio, 2 video, 3 radio, otherwise -1), play state, URL, volume and position.
		/// </summary>
		public void RepaintSink(RemoteUIService sender)
		{
			int mediatype = -1;
			string mediafilter = this.axWindowsMediaPlayer.currentMedia.getItemInfo("MediaType");
			if (mediafilter.CompareTo("audio") == 0)
				mediatype = 1;
			if (mediafilter.CompareTo("video") == 0)
				mediatype = 2;
			if (mediafilter.CompareTo("radio") == 0)
				mediatype = 3;
			remotedSurface.SendMediaPlay(mediatype,(int)this.axWindowsMediaPlayer.playState,this.axWindowsMediaPlayer.URL);
			// The player's volume (0 to 100) is scaled by 655, so 100 is sent as 65500.
			remotedSurface.SendMediaVolume(this.axWindowsMediaPlayer.settings.mute,this.axWindowsMediaPlayer.settings.volume*655);
			// Position is converted from seconds to milliseconds; 12.345 s is sent as 12345.
			remotedSurface.SendMediaPosition((int)(this.axWindowsMediaPlayer.Ctlcontrols.currentPosition*1000));
		}

		public void MediaPlaySink(RemoteUIService sender, int mediatype, int mediastate, String mediauri)
		{
			EventLogger.Log("MediaPlaySink(" + mediatype + "," + mediastate + "," + mediauri + ");");
			// Setting URL then calling play starts the new media immediately; mediatype and
			// mediastate are only logged.
			this.axWindowsMediaPlayer.URL = mediauri;
			this.axWindowsMediaPlayer.Ctlcontrols.play();
		}

		public void MediaPlayRateSink(RemoteUIService sender, int rate)
		{
			EventLogger.Log("MediaPlayRateSink(" + rate + ");");
			// Rates 0, 1, 2, 3 and 6 are the same values axWindowsMediaPlayer_PlayStateChange
			// sends back, so a rate requested here returns as the matching report once the player
			// changes state. Rates not listed are ignored.
			switch(rate)
			{
				case 0:
					this.axWindowsMediaPlayer.Ctlcontrols.stop();
					break;
				case 1:
					this.axWindowsMediaPlayer.Ctlcontrols.pause();
					break;
				case 2:
					this.axWindowsMediaPlayer.Ctlcontrols.play();
					break;
				case 3:
				case 4:
				case 5:
					this.axWindowsMediaPlayer.Ctlcontrols.fastForward();
					break;
				case 6:
				case 7:
				case 8:
					this.axWindowsMediaPlayer.Ctlcontrols.fastReverse();
					break;
				case 1001:
					// 1001 toggles between paused and playing; in any other state it does nothing.
					if(this.axWindowsMediaPlayer.playState==WMPPlayState.wmppsPaused)
						this.axWindowsMediaPlayer.Ctlcontrols.play();
					else if(this.axWindowsMediaPlayer.playState==WMPPlayState.wmppsPlaying)
						this.axWindowsMediaPlayer.Ctlcontrols.pause();
					break;
			}
		}

		public void MediaVolumeSink(RemoteUIService sender, SByte mute, int volume)
		{
			EventLogger.Log("MediaVolumeSink(" + mute + "," + volume + ");");
			// Mute values other than 0 and 1 leave mute unchanged.
			if(mute == 1)
				this.axWindowsMediaPlayer.settings.mute=true;
			else if(mute == 0)
				this.axWindowsMediaPlayer.settings.mute=false;
			// A non-negative volume is applied as is, -1 and -2 step it by 4 up or down within the
			// bounds in the code, and any other negative value leaves it alone.
			if(volume >= 0)
				this.axWindowsMediaPlayer.settings.volume=volume;
			else if(volume == -1)
				this.axWindowsMediaPlayer.settings.volume=Math.Min(this.axWindowsMediaPlayer.settings.volume+4,32767);
			else if(volume == -2)
				this.axWindowsMediaPlayer.settings.volume=Math.Max(this.axWindowsMediaPlayer.settings.volume-4,0);
			// Echoes the resulting mute and volume back using the same ×655 scale as RepaintSink.
			remotedSurface.SendMediaVolume(this.axWindowsMediaPlayer.settings.mute,this.axWindowsMediaPlayer.settings.volume*655);
			EventLogger.Log("Volume now at: " + this.axWindowsMediaPlayer.settings.volume + " Mute: " + this.axWindowsMediaPlayer.settings.mute);
		}

		public void MediaPositionSink(RemoteUIService sender, int position)
		{
			// Milliseconds to seconds; 90000 seeks to 90.0 s.
			this.axWindowsMediaPlayer.Ctlcontrols.currentPosition=position/1000.0;
		}

		public void MediaSeekSink(RemoteUIService sender, int seek)
		{
			// Relative seek in milliseconds; -5000 moves back five seconds from the current
			// position.
			this.axWindowsMediaPlayer.Ctlcontrols.currentPosition=this.axWindowsMediaPlayer.Ctlcontrols.currentPosition+(seek/1000.0);
		}

		public void Stop()
		{
			lcddisplay.LcdText = "Stopping...";
			// Every service event handler is removed before Dispose, so no late callback can reach
			// the form through a disposed service.
			this.remotedSurface.OnSurfaceAllocate -= new RemoteUIService.SurfaceAllocationHandler(this.OnSurfaceAllocateSink);
			this.remotedSurface.OnCustomCommand -= new RemoteUIService.CustomCommandHandler(this.CustomCommandSink);
			this.remotedSurface.OnStateChanged -= new EventHandler(this.StateChangedSink);
			this.remotedSurface.OnChannelsChanged -= new EventHandler(this.ChannelsChangedSink);
			this.remotedSurface.OnRepaint -= new RemoteUIService.RepaintHandler(this.RepaintSink);
			this.remotedSurface.OnMediaPlay -= new RemoteUIService.MediaPlayHandler(this.MediaPlaySink);
			this.remotedSurface.OnMediaPlayRate -= new RemoteUIService.MediaPlayRateHandler(this.MediaPlayRateSink);
			this.remotedSurface.OnMediaVolume -= new RemoteUIService.MediaVolumeHandler(this.MediaVolumeSink);
			this.remotedSurface.OnMediaSeek -= new RemoteUIService.MediaSeekHandler(this.MediaSeekSink);
			this.remotedSurface.OnMediaPosition -= new RemoteUIService.MediaPositionHandler(this.MediaPositionSink);
			this.remotedSurface.Dispose();
			this.remotedSurface=null;
			lcddisplay.LcdText = "Stopped.";
		}

		public void MainForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.F12)
			{
				// Restoring the menu also clears cursorHidden. Adding or removing the menu bar
				// changes the client size, so the code then reapplies the stored client area or
				// the screen bounds.
				if(this.Menu==null)
				{
					this.Menu = mainMenu;
					cursorHidden = false;
				}
				else
				{
					this.Menu = null;
				}
				if(!fullscreen)
					SetClientSizeCore(clientArea.Width,clientArea.Height);
				else
					// Mono can shrink the borderless window when its menu goes: it keeps the screen.
					this.Bounds = Screen.PrimaryScreen.Bounds;
			}

			if(e.KeyCode==Keys.F11)
			{
				this.lcdDisplayMenuItem.Checked =!this.lcdDisplayMenuItem.Checked;
				this.lcddisplay.Visible=this.lcdDisplayMenuItem.Checked;
			}

			if(e.KeyCode==Keys.F10)
			{
				this.connectionStackForm.Visible=!this.connectionStackForm.Visible;
				this.connectionStackMenuItem.Checked = this.connectionStackForm.Visible;
			}

			if(e.KeyCode==Keys.F9)
			{
				this.channelListForm.Visible=!this.channelListForm.Visible;
				this.uiListingMenuItem.Checked = this.channelListForm.Visible;
			}

			if(e.KeyCode==Keys.F8)
			{
				this.remoteControlForm.Visible=!this.remoteControlForm.Visible;
			}

			if(e.KeyCode==Keys.F7)
			{
				this.enableToolBarMenuItem.Checked = !this.enableToolBarMenuItem.Checked;
				if(!this.enableToolBarMenuItem.Checked)
				{
					remoteControlPanel.Hide();
					// With the toolbar disabled, the countdown is zeroed so panelHideTimer keeps
					// it hidden; enabling it shows the panel for about three ticks.
					cursorMoveStepper = 0;
				}
				else
				{
					remoteControlPanel.Show();
					cursorMoveStepper = 3;
				}
			}
			
			// While the channel selector is visible, arrow keys move its selection and Enter
			// connects to the selected channel with a path of "0," followed by its URI.
			if(channelSelector.Visible)
			{
				if(e.KeyCode==Keys.Down)
					channelSelector.GoDown();
				if(e.KeyCode==Keys.Up)
					channelSelector.GoUp();
				
				if(e.KeyCode==Keys.Enter)
				{
					RemoteChannelInfo info = channelSelector.GetSelectedChannel();
					string connectionpath;
					string sendpath="0," + info.URI;
					if(info.URI!=null)
						remotedSurface.Connect(sendpath, out connectionpath);
						
				}

			}                                

			// Every key down, function keys and selector keys included, is still forwarded to the
			// remote side after local handling.
			remotedSurface.SendKeyDown(e.KeyValue);

            e.Handled = true;
		}

		public void MainForm_SendKey(int key)
		{
			// Common path for the toolbar buttons: sends a fixed key code as a key press.
			remotedSurface.SendKeyPress(key);
		}


		public void MainForm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			remotedSurface.SendKeyPress(e.KeyChar);
			e.Handled = true;
		}

		public void MainForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			remotedSurface.SendKeyUp(e.KeyValue);
			e.Handled = true;
		}

		public void MainForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Mouse coordinates are sent as given in form client space; player mouse events are
			// converted into that space before they reach here.
			remotedSurface.SendMouseDownInput(e.X,e.Y,(int)e.Button);
		}

		public void MainForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			remotedSurface.SendMouseUpInput(e.X,e.Y,(int)e.Button);
		}

		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Disposes the service while the form is closing; Dispose later finds it null and
			// skips it.
			this.remotedSurface.Dispose();
			this.remotedSurface=null;
		}

		private void exitMenuItem_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void channelsMenuItem_Popup(object sender, System.EventArgs e)
		{
			// Removes every channel item except the first, the fixed "No Registered UI"
			// placeholder, and clears the lookup table before rebuilding both.
			channelsMenuTable.Clear();
			while(this.channelsMenuItem.MenuItems.Count>1)
				this.channelsMenuItem.MenuItems.RemoveAt(1);
			ArrayList channellist = remotedSurface.GetChannelList();
			ArrayList connlist = remotedSurface.GetConnectionsList();
			if(channellist==null || channellist.Count==0)
				menuItem8.Visible=true;
			else
			{
				menuItem8.Visible=false;
				foreach(RemoteChannelInfo i in channellist)
				{
					// Each channel becomes an item labelled with its name and URI, checked when
					// some current connection has the same URI.
					MenuItem newmenuitem = new MenuItem(i.Name + " (" + i.URI+ ")",new EventHandler(this.changeChannelSink));
					foreach(RemoteConnectionInfo k in connlist)
					{
						if (k.URI.Equals(i.URI))
						{
							newmenuitem.Checked = true;
							break;
						}
					}
					this.channelsMenuItem.MenuItems.Add(newmenuitem);
					this.channelsMenuTable.Add(newmenuitem,i);
				}
			}
		}

		private void changeChannelSink(object sender, System.EventArgs e)
		{
			// Looks up the clicked item in the table built by channelsMenuItem_Popup and connects
			// using the same "0,"+URI path format as the Enter key.
			RemoteChannelInfo ch = (RemoteChannelInfo)channelsMenuTable[sender];
			string connectionpath;
			string sendpath="0," + ch.URI;
			if(ch.URI!=null)
				remotedSurface.Connect(sendpath, out connectionpath);
		}

		private void menuItem10_Click(object sender, System.EventArgs e)
		{
			// Disconnects only the first connection in the service's list; an empty list does
			// nothing.
			ArrayList connlist = remotedSurface.GetConnectionsList();
			if(connlist.Count==0)
				return;
			string connout;
			string sendpath="0," + ((RemoteConnectionInfo)connlist[0]).URI;
			remotedSurface.Disconnect(sendpath, out connout);
		}

		private void jpegEncodingMenuItem_Click(object sender, System.EventArgs e)
		{
			// Choosing the active encoding does nothing; otherwise the value is changed between
			// Stop and Start, so the restarted service is built with the new encoding.
			if (this.imageEncoding==1) return;
			Stop();
			this.imageEncoding=1;
			Start();
		}

		private void pngEncodingMenuItem_Click(object sender, System.EventArgs e)
		{
			if (this.imageEncoding==2) return;
			Stop();
			this.imageEncoding=2;
			Start();
		}

		private void bmpEncodingMenuItem_Click(object sender, System.EventArgs e)
		{
			if (this.imageEncoding==3) return;
			Stop();
			this.imageEncoding=3;
			Start();
		}

		private void gifEncodingMenuItem_Click(object sender, System.EventArgs e)
		{
			if (this.imageEncoding==4) return;
			Stop();
			this.imageEncoding=4;
			Start();
		}

		private void tiffEncodingMenuItem_Click(object sender, System.EventArgs e)
		{
			if (this.imageEncoding==5) return;
			Stop();
			this.imageEncoding=5;
			Start();
		}

		private void menuItem6_Popup(object sender, System.EventArgs e)
		{
			// Marks exactly the item that matches imageEncoding, like a radio group; a value
			// outside 1 to 5 leaves none checked.
			this.jpegEncodingMenuItem.Checked = (this.imageEncoding==1);
			this.pngEncodingMenuItem.Checked = (this.imageEncoding==2);
			this.bmpEncodingMenuItem.Checked = (this.imageEncoding==3);
			this.gifEncodingMenuItem.Checked = (this.imageEncoding==4);
			this.tiffEncodingMenuItem.Checked = (this.imageEncoding==5);
		}

		private void lcdDisplayMenuItem_Click(object sender, System.EventArgs e)
		{
			this.lcdDisplayMenuItem.Checked = !this.lcdDisplayMenuItem.Checked;
			this.lcddisplay.Visible=this.lcdDisplayMenuItem.Checked;
		}

		/// <summary>
		/// Sets LCD visibility and the menu check together so they stay in step, unlike the
		/// toggling F11 path.
		/// </summary>
		public void lcdDisplay(bool shown)
		{
			this.lcdDisplayMenuItem.Checked = shown;
			this.lcddisplay.Visible=shown;
		}

		public void connectionsDisplay(bool shown)
		{
			this.connectionStackForm.Visible=shown;
			this.connectionStackMenuItem.Checked = this.connectionStackForm.Visible;
		}

		public void channelsDisplay(bool shown)
		{
			this.channelListForm.Visible=shown;
			this.uiListingMenuItem.Checked = this.channelListForm.Visible;
		}

		private void saveImageMenuItem_Click(object sender, System.EventArgs e)
		{
			// The frame buffer is always saved as JPEG, whatever imageEncoding is set to.
			if(saveImageFileDialog.ShowDialog(this)==DialogResult.OK)
				this.remotedSurface.FrameBuffer.Save(this.saveImageFileDialog.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
		}

		private void helpMenuItem_Click(object sender, System.EventArgs e)
		{
			Help.ShowHelp(this,"RemoteUIHelp.chm",HelpNavigator.KeywordIndex,"Remote I/O Client");
		}

		private void connectionStackMenuItem_Click(object sender, System.EventArgs e)
		{
			this.connectionStackForm.Visible=!this.connectionStackForm.Visible;
			this.connectionStackMenuItem.Checked = this.connectionStackForm.Visible;
		}

		private void uiListingMenuItem_Click(object sender, System.EventArgs e)
		{
			this.channelListForm.Visible=!this.channelListForm.Visible;
			this.uiListingMenuItem.Checked = this.channelListForm.Visible;
		}

		private void debugMenuItem_Click(object sender, System.EventArgs e)
		{
			InstanceTracker.Display();
		}

		private void forceRepaintMenuItem_Click(object sender, System.EventArgs e)
		{
			remotedSurface.SendRepaint();
		}

		private void updateDebugModeMenuItem_Click(object sender, System.EventArgs e)
		{
			this.updateDebugModeMenuItem.Checked = !this.updateDebugModeMenuItem.Checked;
			// The menu check is the source of truth and is copied into the service after each
			// toggle.
			this.remotedSurface.DisplayUpdateDebugMode = this.updateDebugModeMenuItem.Checked;
		}

		private void xrtDebugMenuItem_Click(object sender, System.EventArgs e)
		{
			XrtDebugForm.XrtDebugForminstance.Show();
		}

		private void axWindowsMediaPlayer_PlayStateChange(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e)
		{
			string metadata="";
			int mediastate = -1;
			int mediatype=-1;
			// WMP states 3 (playing) and 1 (stopped) rebuild the title and duration metadata,
			// which is sent only when it differs from the last string sent.
			if ((e.newState == 3 || e.newState == 1) )
			{
				string cur = this.axWindowsMediaPlayer.currentMedia.getItemInfo("Title");
				if (cur.Length > 0)
					metadata = metadata + "<dc:title>" + cur + "</dc:title>";
				cur=this.axWindowsMediaPlayer.currentMedia.getItemInfo("Duration");
				if (cur.Length > 0)
					metadata = metadata + "<mm:duration>" + cur + "</mm:duration>";
				if (mediadidl.CompareTo(metadata)!=0)
					remotedSurface.SendMediaMetadata(metadata);
				mediadidl=metadata;
			}
			string mediafilter = this.axWindowsMediaPlayer.currentMedia.getItemInfo("MediaType");
			if (mediafilter.CompareTo("audio") == 0)
				mediatype = 1;
			if (mediafilter.CompareTo("video") == 0)
				mediatype = 2;
			if (mediafilter.CompareTo("radio") == 0)
				mediatype = 3;
			// Maps WMP play states to a media control mode, a state code for SendMediaPlay and,
			// for some states, a rate report: paused→1, playing→2, scanning forward→3, scanning
			// back→6, stopped→0.
			switch(e.newState)
			{
				case 6:
				case 7:
					mediaControl.MediaMode=MediaControl.MediaModeEnum.BUFFERING;
					mediastate = 3;
					break;
				case 8:
					mediaControl.MediaMode=MediaControl.MediaModeEnum.FINISHED;
					mediastate = 4;
					break;
				case 2:
					mediaControl.MediaMode=MediaControl.MediaModeEnum.PLAYING;
					mediastate = 1;
					remotedSurface.SendMediaPlayRate(1);
					break;
				case 3:
					mediaControl.MediaMode=MediaControl.MediaModeEnum.PLAYING;
					mediastate = 2;
					remotedSurface.SendMediaPlayRate(2);
					break;
				case 4:
					mediaControl.MediaMode=MediaControl.MediaModeEnum.PLAYING;
					mediastate = 2;
					remotedSurface.SendMediaPlayRate(3);
					break;
				case 5:
					mediaControl.MediaMode=MediaControl.MediaModeEnum.PLAYING;
					mediastate = 2;
					remotedSurface.SendMediaPlayRate(6);
					break;
				case 1:
					mediaControl.MediaMode=MediaControl.MediaModeEnum.STOPPED;
					mediastate = 0;
					remotedSurface.SendMediaPlayRate(0);
					break;
				case 0:
					mediaControl.MediaMode=MediaControl.MediaModeEnum.STOPPED;
					// State 0 and any state not listed keep mediastate at -1, so the SendMediaPlay
					// call at the end is skipped for them.
					mediastate = -1;
					break;
			}

			// The player is shown and position reports run once a second only while playing or
			// scanning; every other state hides the player and stops the timer.
			if(e.newState == 3 || e.newState == 4 || e.newState == 5)
			{
				this.SafeMediaPlayerVisible(true);
				this.mediaPositionTimer.Enabled=true;
			}
			else
			{
				this.SafeMediaPlayerVisible(false);
				this.mediaPositionTimer.Enabled=false;
			}
			if(mediastate!=-1)
				remotedSurface.SendMediaPlay(mediatype,mediastate,this.axWindowsMediaPlayer.URL);
		}

		private void axWindowsMediaPlayer_MediaError(object sender, AxWMPLib._WMPOCXEvents_MediaErrorEvent e)
		{
			int mediatype = -1;
			string mediafilter = this.axWindowsMediaPlayer.currentMedia.getItemInfo("MediaType");
			if (mediafilter.CompareTo("audio") == 0)
				mediatype = 1;
			if (mediafilter.CompareTo("video") == 0)
				mediatype = 2;
			if (mediafilter.CompareTo("radio") == 0)
				mediatype = 3;
			mediaControl.MediaMode=MediaControl.MediaModeEnum.ERROR;
			// Reports the failure to the remote side with state code -2, using the same media type
			// detection as the other reports.
			remotedSurface.SendMediaPlay(mediatype,-2,this.axWindowsMediaPlayer.URL);
		}

		private void axWindowsMediaPlayer_PositionChange(object sender, AxWMPLib._WMPOCXEvents_PositionChangeEvent e)
		{
			// Reports only when the whole-second part changes; 12.3→12.9 is not sent, while
			// 12.9→13.1 sends 13100.
			if((int)e.newPosition!=(int)e.oldPosition)
				remotedSurface.SendMediaPosition((int)(e.newPosition*1000));
		}

		private void hidePlayerControlsMenuItem_Click(object sender, System.EventArgs e)
		{
			this.hidePlayerControlsMenuItem.Checked = !this.hidePlayerControlsMenuItem.Checked;
			// The current bounds are captured before uiMode changes and then applied again through
			// the marshalled resize path.
			int oldx = this.axWindowsMediaPlayer.Left;
			int oldy = this.axWindowsMediaPlayer.Top;
			int oldw = this.axWindowsMediaPlayer.Width;
			int oldh = this.axWindowsMediaPlayer.Height;
			if (this.hidePlayerControlsMenuItem.Checked == true )
				this.axWindowsMediaPlayer.uiMode = "none";
			else
				this.axWindowsMediaPlayer.uiMode = "full";
			SafeMediaPlayerSafeSetBounds(oldx,oldy,oldw,oldh);
		}


		private void axWindowsMediaPlayer_KeyDownEvent(object sender, AxWMPLib._WMPOCXEvents_KeyDownEvent e)
		{
			// Player key events are rewrapped as WinForms event args so they take the same
			// forwarding path as keys on the form.
			this.MainForm_KeyDown(sender, new System.Windows.Forms.KeyEventArgs((System.Windows.Forms.Keys)e.nKeyCode));
		}

		private void axWindowsMediaPlayer_KeyPressEvent(object sender, AxWMPLib._WMPOCXEvents_KeyPressEvent e)
		{
			this.MainForm_KeyPress(sender, new System.Windows.Forms.KeyPressEventArgs((char)e.nKeyAscii));
		}

		private void axWindowsMediaPlayer_KeyUpEvent(object sender, AxWMPLib._WMPOCXEvents_KeyUpEvent e)
		{
			this.MainForm_KeyUp(sender, new System.Windows.Forms.KeyEventArgs((System.Windows.Forms.Keys)e.nKeyCode));
		}

		private void axWindowsMediaPlayer_MouseDownEvent(object sender, AxWMPLib._WMPOCXEvents_MouseDownEvent e)
		{
			// Player-relative coordinates are offset by the player's position; a click at (10,20)
			// on a player at (103,53) is sent as (113,73).
			this.MainForm_MouseDown(sender, new System.Windows.Forms.MouseEventArgs((System.Windows.Forms.MouseButtons)e.nButton,0,this.axWindowsMediaPlayer.Left+e.fX,this.axWindowsMediaPlayer.Top+e.fY,0));
		}

		private void axWindowsMediaPlayer_MouseUpEvent(object sender, AxWMPLib._WMPOCXEvents_MouseUpEvent e)
		{
			this.MainForm_MouseUp(sender, new System.Windows.Forms.MouseEventArgs((System.Windows.Forms.MouseButtons)e.nButton,0,this.axWindowsMediaPlayer.Left+e.fX,this.axWindowsMediaPlayer.Top+e.fY,0));
		}

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// Bits 16 to 23 of LParam are taken and offset by 1<<12 (4096), so a byte of 14 is
			// sent as 4110; the message is marked handled and not passed to the base procedure.
			if(m.Msg==0x0319)
			{
				// WM_APPCOMMAND
				int key = ((int)m.LParam>>16)&0xff;
				key+=(1<<12);
				remotedSurface.SendKeyPress(key);
				m.Result = new IntPtr(0);
			}
			else
				base.WndProc(ref m);
		}

		private void mediaPositionTimer_Tick(object sender, System.EventArgs e)
		{
			// Runs once a second while mediaPositionTimer is enabled and sends the position in
			// milliseconds.
			remotedSurface.SendMediaPosition((int)(this.axWindowsMediaPlayer.Ctlcontrols.currentPosition*1000));
		}

		/// <summary>
		/// Delegates used with Invoke by the three Safe helpers above.
		/// </summary>
		private delegate void MediaPlayerResizeHandler(int x, int y, int w, int h);
		private delegate void MediaPlayerVisibleHandler(bool visible);
		private delegate void MediaWaitIconHandler(bool visible);


		private void playMenuItem_Click(object sender, System.EventArgs e)
		{
			this.axWindowsMediaPlayer.Ctlcontrols.play();
		}

		private void pauseMenuItem_Click(object sender, System.EventArgs e)
		{
			this.axWindowsMediaPlayer.Ctlcontrols.pause();
		}

		private void stopMenuItem_Click(object sender, System.EventArgs e)
		{
			this.axWindowsMediaPlayer.Ctlcontrols.stop();
		}

		private void forceVisibleMenuItem_Click(object sender, System.EventArgs e)
		{
			this.axWindowsMediaPlayer.Visible=true;
		}

		private void remoteControlMenuItem_Click(object sender, System.EventArgs e)
		{
			this.remoteControlForm.Visible=!this.remoteControlForm.Visible;
			this.remoteControlMenuItem.Checked = this.remoteControlForm.Visible;
		}

		private void menuItem5_Popup(object sender, System.EventArgs e)
		{
			this.remoteControlMenuItem.Checked = this.remoteControlForm.Visible;
		}

		private void remoteControlPanelMenuItem_Click(object sender, System.EventArgs e)
		{
			this.remoteControlPanel.Visible = !this.remoteControlPanel.Visible;
		}

		private void panelHideTimer_Tick(object sender, System.EventArgs e)
		{
			// Counts down once per tick and hides the toolbar panel on every tick once the count
			// reaches 0.
			if(cursorMoveStepper>0)
				cursorMoveStepper--;
			if(cursorMoveStepper==0)
				remoteControlPanel.Hide();
		}

		private void RemoteControlForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Hides the form this method runs on when F8 is pressed.
			if(e.KeyCode==Keys.F8)
				this.Hide();
		}		


		private void playButton_Click(object sender, System.EventArgs e)
		{
			// Each toolbar button sends a fixed code through MainForm_SendKey as a key press;
			// nothing is handled locally.
			this.MainForm_SendKey(0x102e);
		}

		private void pauseButton_Click(object sender, System.EventArgs e)
		{
			this.MainForm_SendKey(0x102f);
		}

		private void stopButton_Click(object sender, System.EventArgs e)
		{
			this.MainForm_SendKey(0x100d);
		}

		private void recordButton_Click(object sender, System.EventArgs e)
		{
			this.MainForm_SendKey(0x1030);
		}

		private void prevTrackButton_Click(object sender, System.EventArgs e)
		{
			this.MainForm_SendKey(0x100c);
		}

		private void backButton_Click(object sender, System.EventArgs e)
		{
			this.MainForm_SendKey(0x1032);
		}

		private void forwardButton_Click(object sender, System.EventArgs e)
		{
			this.MainForm_SendKey(0x1031);
		}

		private void nextTrackButton_Click(object sender, System.EventArgs e)
		{
			this.MainForm_SendKey(0x100b);
		}

		private void infoButton_Click(object sender, System.EventArgs e)
		{
			this.MainForm_SendKey(0x2209);
		}

		private void homeButton_Click(object sender, System.EventArgs e)
		{
			this.MainForm_SendKey(0x200d);
		}

		private void channelUpButton_Click(object sender, System.EventArgs e)
		{
			this.MainForm_SendKey(0x1033);
		}

		private void channelDownButton_Click(object sender, System.EventArgs e)
		{
			this.MainForm_SendKey(0x1034);
		}

		private void volumeUpButton_Click(object sender, System.EventArgs e)
		{
			this.MainForm_SendKey(0x100a);
		}

		private void volumeDown_Click(object sender, System.EventArgs e)
		{
			this.MainForm_SendKey(0x1009);
		}

		private void muteButton_Click(object sender, System.EventArgs e)
		{
			this.MainForm_SendKey(0x1008);
		}

		private void myPicturesButton_Click(object sender, System.EventArgs e)
		{
			this.MainForm_SendKey(0x2049);
		}

		private void myMusicButton_Click(object sender, System.EventArgs e)
		{
			this.MainForm_SendKey(0x2047);
		}

		private void myVideosButton_Click(object sender, System.EventArgs e)
		{
			this.MainForm_SendKey(0x204a);
		}

		private void myTelevisionButton_Click(object sender, System.EventArgs e)
		{
			this.MainForm_SendKey(0x2046);
		}

		private void enableToolBarMenuItem_Click(object sender, System.EventArgs e)
		{
			// Zeroing the countdown makes the next panelHideTimer tick hide the panel; unlike F7,
			// this handler never shows it.
			enableToolBarMenuItem.Checked = !enableToolBarMenuItem.Checked;
			cursorMoveStepper = 0;
		}

		private void disconnectAllMenuItem_Click(object sender, System.EventArgs e)
		{
			string connout;
			// Builds "0" followed by every connected URI; two connections give "0,uriA,uriB", and
			// an empty list sends just "0".
			string sendpath="0";
			ArrayList connlist = remotedSurface.GetConnectionsList();
			foreach(RemoteConnectionInfo k in connlist)
			{
				sendpath+=","+k.URI;
			}
			remotedSurface.Disconnect(sendpath, out connout);
			
		}
	}
}
