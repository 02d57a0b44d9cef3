using System;
using System.Collections;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Intel.UPNP.RUI;

namespace RemoteUIClient
{
	public partial class MainForm
	{
		// Client size to go back to when full screen is left.
		private Size windowedArea;

		public MainForm(bool fullscreen)
		{
			ConnectionTable = new Hashtable();
			channelsMenuTable = new Hashtable();
			imageEncoding = 1;
			mediadidl = "";
			InitializeComponent();

			// The media frame lies under the player it frames; the channel selector and the tool bar lie on top.
			mediaControl = new MediaControl(this);
			mediaControl.Visible = false;
			this.Controls.Add(mediaControl);
			channelSelector = new ChannelSelector(this);
			this.Controls.Add(channelSelector);
			channelSelector.BringToFront();
			remoteControlPanel.BringToFront();

			lcddisplay = new LcdDisplay(this);
			connectionStackForm = new ConnectionStackForm(this);
			channelListForm = new ChannelListForm(this);
			remoteControlForm = new RemoteControlForm(this);

			clientArea = this.ClientSize;
			this.fullscreen = fullscreen;
		}

		/// <summary>Opens the session with the remote UI server named by the RemoteUIServer setting (host:port).</summary>
		public void Start()
		{
			// Full screen from the command line is taken on at the first start, once the form is laid out.
			if (fullscreen && !this.fullScreenMenuItem.Checked)
				SetFullScreen(true);
			string[] server = (ConfigurationManager.AppSettings["RemoteUIServer"] ?? "127.0.0.1:4400").Split(':');
			remotedSurface = new RemoteUIService(this, server[0], int.Parse(server[1]), imageEncoding);
			// A rebuilt surface keeps the draw mode the menu shows.
			remotedSurface.DisplayUpdateDebugMode = this.updateDebugModeMenuItem.Checked;
			this.remotedSurface.OnSurfaceAllocate += new RemoteUIService.SurfaceAllocationHandler(this.OnSurfaceAllocateSink);
			this.remotedSurface.OnCustomCommand += new RemoteUIService.CustomCommandHandler(this.CustomCommandSink);
			this.remotedSurface.OnStateChanged += new EventHandler(this.StateChangedSink);
			this.remotedSurface.OnChannelsChanged += new EventHandler(this.ChannelsChangedSink);
			this.remotedSurface.OnRepaint += new RemoteUIService.RepaintHandler(this.RepaintSink);
			this.remotedSurface.OnMediaPlay += new RemoteUIService.MediaPlayHandler(this.MediaPlaySink);
			this.remotedSurface.OnMediaPlayRate += new RemoteUIService.MediaPlayRateHandler(this.MediaPlayRateSink);
			this.remotedSurface.OnMediaVolume += new RemoteUIService.MediaVolumeHandler(this.MediaVolumeSink);
			this.remotedSurface.OnMediaSeek += new RemoteUIService.MediaSeekHandler(this.MediaSeekSink);
			this.remotedSurface.OnMediaPosition += new RemoteUIService.MediaPositionHandler(this.MediaPositionSink);
			StateChangedSink(this, EventArgs.Empty);
			ChannelsChangedSink(this, EventArgs.Empty);
		}

		private void MainForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Mono leaves the focus on the channel selector when it is hidden and cannot give it
			// back after a dialog (Save Image, debug information) closes: the keys went nowhere.
			// The window takes them again once the mouse moves over it.
			if (this.ActiveControl != null && !this.ActiveControl.Visible && !this.ContainsFocus)
				this.Focus();
			// A move event without movement (as after a repaint) changes nothing.
			if (cursorPosition.X == e.X && cursorPosition.Y == e.Y)
				return;
			cursorPosition = new Point(e.X, e.Y);
			if (cursorHidden)
			{
				Cursor.Show();
				cursorHidden = false;
			}
			// Moving the mouse brings the tool bar back for about three seconds.
			if (this.enableToolBarMenuItem.Checked)
			{
				remoteControlPanel.Show();
				cursorMoveStepper = 3;
			}
		}

		private void fullScreenMenuItem_Click(object sender, System.EventArgs e)
		{
			SetFullScreen(!fullscreen);
			Restart();
		}

		private void highDefinitionMenuItem_Click(object sender, System.EventArgs e)
		{
			SetScreenSize(848, 480);
		}

		private void televisionMenuItem_Click(object sender, System.EventArgs e)
		{
			SetScreenSize(640, 480);
		}

		private void ipaqMenuItem_Click(object sender, System.EventArgs e)
		{
			SetScreenSize(240, 320);
		}

		private void SetScreenSize(int width, int height)
		{
			if (fullscreen)
				SetFullScreen(false);
			clientArea = new Size(width, height);
			SetClientSizeCore(width, height);
			Restart();
		}

		private void SetFullScreen(bool on)
		{
			fullscreen = on;
			this.fullScreenMenuItem.Checked = on;
			if (on)
			{
				windowedArea = this.ClientSize;
				// The menu comes back with F12.
				this.Menu = null;
				this.FormBorderStyle = FormBorderStyle.None;
				this.Bounds = Screen.PrimaryScreen.Bounds;
				clientArea = Screen.PrimaryScreen.Bounds.Size;
				if (!cursorHidden)
				{
					Cursor.Hide();
					cursorHidden = true;
				}
			}
			else
			{
				this.Menu = mainMenu;
				this.FormBorderStyle = FormBorderStyle.Fixed3D;
				clientArea = windowedArea;
				SetClientSizeCore(clientArea.Width, clientArea.Height);
			}
		}

		// The surface is rebuilt at the new size: the server draws for the size the session opens with.
		private void Restart()
		{
			if (remotedSurface == null)
				return;
			Stop();
			Start();
		}
	}
}
