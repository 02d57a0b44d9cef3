// Stand-in for the media player ActiveX control (AxWMPLib.AxWindowsMediaPlayer). It decodes no media: it keeps
// the play state, position (advanced by a timer while playing), volume and mute, draws the current item's name,
// and raises PlayStateChange, PositionChange, MediaError and the mouse and key events as the player does.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WMPLib;

namespace AxWMPLib
{
	/// <summary>
	/// The event-argument classes and delegates carry the data of the player's events. The control
	/// keeps the URL, the position and the play state, and Ctlcontrols routes play, pause, stop,
	/// scanning and seeking into Play, Stop, Seek and SetState. SetState runs the 250 ms timer only
	/// while the rate is not zero, and each tick moves the position by rate × 0.25 s, so scanning
	/// forward adds 1.25 s per tick. While no URL is set, SetState ignores every state except
	/// Undefined.
	/// </summary>
	public class _WMPOCXEvents_PlayStateChangeEvent { public int newState; public _WMPOCXEvents_PlayStateChangeEvent(int newState) { this.newState = newState; } }
	public class _WMPOCXEvents_MediaErrorEvent { public object pMediaObject; public _WMPOCXEvents_MediaErrorEvent(object pMediaObject) { this.pMediaObject = pMediaObject; } }
	public class _WMPOCXEvents_PositionChangeEvent
	{
		public double oldPosition, newPosition;
		public _WMPOCXEvents_PositionChangeEvent(double oldPosition, double newPosition) { this.oldPosition = oldPosition; this.newPosition = newPosition; }
	}
	/// <summary>Mouse events carry the ActiveX button code (1 left, 2 right, 4 middle) and player coordinates.</summary>
	public class _WMPOCXEvents_MouseDownEvent
	{
		public short nButton, nShiftState; public int fX, fY;
		public _WMPOCXEvents_MouseDownEvent(short nButton, short nShiftState, int fX, int fY) { this.nButton = nButton; this.nShiftState = nShiftState; this.fX = fX; this.fY = fY; }
	}
	public class _WMPOCXEvents_MouseUpEvent : _WMPOCXEvents_MouseDownEvent
	{
		public _WMPOCXEvents_MouseUpEvent(short nButton, short nShiftState, int fX, int fY) : base(nButton, nShiftState, fX, fY) { }
	}
	public class _WMPOCXEvents_KeyDownEvent { public short nKeyCode, nShiftState; public _WMPOCXEvents_KeyDownEvent(short nKeyCode, short nShiftState) { this.nKeyCode = nKeyCode; this.nShiftState = nShiftState; } }
	public class _WMPOCXEvents_KeyUpEvent : _WMPOCXEvents_KeyDownEvent { public _WMPOCXEvents_KeyUpEvent(short nKeyCode, short nShiftState) : base(nKeyCode, nShiftState) { } }
	public class _WMPOCXEvents_KeyPressEvent { public short nKeyAscii; public _WMPOCXEvents_KeyPressEvent(short nKeyAscii) { this.nKeyAscii = nKeyAscii; } }

	public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);
	public delegate void _WMPOCXEvents_MediaErrorEventHandler(object sender, _WMPOCXEvents_MediaErrorEvent e);
	public delegate void _WMPOCXEvents_PositionChangeEventHandler(object sender, _WMPOCXEvents_PositionChangeEvent e);
	public delegate void _WMPOCXEvents_MouseDownEventHandler(object sender, _WMPOCXEvents_MouseDownEvent e);
	public delegate void _WMPOCXEvents_MouseUpEventHandler(object sender, _WMPOCXEvents_MouseUpEvent e);
	public delegate void _WMPOCXEvents_KeyDownEventHandler(object sender, _WMPOCXEvents_KeyDownEvent e);
	public delegate void _WMPOCXEvents_KeyUpEventHandler(object sender, _WMPOCXEvents_KeyUpEvent e);
	public delegate void _WMPOCXEvents_KeyPressEventHandler(object sender, _WMPOCXEvents_KeyPressEvent e);

	public class AxWindowsMediaPlayer : Control, ISupportInitialize
	{
		private string url = "";
		private double position;
		private WMPPlayState state = WMPPlayState.wmppsUndefined;
		private readonly Timer clock = new Timer();

		public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;
		public event _WMPOCXEvents_MediaErrorEventHandler MediaError;
		public event _WMPOCXEvents_PositionChangeEventHandler PositionChange;
		public event _WMPOCXEvents_MouseDownEventHandler MouseDownEvent;
		public event _WMPOCXEvents_MouseUpEventHandler MouseUpEvent;
		public event _WMPOCXEvents_KeyDownEventHandler KeyDownEvent;
		public event _WMPOCXEvents_KeyUpEventHandler KeyUpEvent;
		public event _WMPOCXEvents_KeyPressEventHandler KeyPressEvent;

		public AxWindowsMediaPlayer()
		{
			BackColor = Color.Black;
			ForeColor = Color.White;
			settings = new IWMPSettings();
			Ctlcontrols = new IWMPControls(this);
			currentMedia = new IWMPMedia("", 0);
			clock.Interval = 250;
			// The position grows past the item's duration, and play never ends by itself. The
			// player instead reaches MediaEnded and then Stopped at the end of an item.
			clock.Tick += delegate { position = Math.Max(0, position + Rate * clock.Interval / 1000.0); Invalidate(); };
		}

		public AxHost.State OcxState { get; set; }
		public string uiMode { get; set; } = "full";
		public IWMPSettings settings { get; private set; }
		public IWMPControls Ctlcontrols { get; private set; }
		public IWMPMedia currentMedia { get; private set; }
		public WMPPlayState playState { get { return state; } }

		/// <summary>Setting the URL opens the item; playback starts with Ctlcontrols.play().</summary>
		public string URL
		{
			get { return url; }
			set
			{
				url = value ?? "";
				position = 0;
				currentMedia = new IWMPMedia(url, WaveDuration(LocalPath(url)));
				// With its default autoStart setting, the player starts playing as soon as the URL
				// is set. Here the state stays Transitioning until play() is called.
				SetState(WMPPlayState.wmppsTransitioning);
			}
		}

		internal double Position { get { return position; } }

		private double Rate
		{
			get
			{
				switch (state)
				{
					case WMPPlayState.wmppsPlaying: return 1;
					case WMPPlayState.wmppsScanForward: return 5;
					case WMPPlayState.wmppsScanReverse: return -5;
				}
				return 0;
			}
		}

		internal void Play()
		{
			if (url.Length == 0) return;
			string path = LocalPath(url);
			// A local file that is not there is a media error, as the player reports it.
			if (path != null && !File.Exists(path))
			{
				SetState(WMPPlayState.wmppsUndefined);
				if (MediaError != null) MediaError(this, new _WMPOCXEvents_MediaErrorEvent(currentMedia));
				return;
			}
			if (state != WMPPlayState.wmppsPaused && state != WMPPlayState.wmppsScanForward && state != WMPPlayState.wmppsScanReverse)
				SetState(WMPPlayState.wmppsBuffering);
			SetState(WMPPlayState.wmppsPlaying);
		}

		internal void Stop()
		{
			position = 0;
			SetState(WMPPlayState.wmppsStopped);
		}

		internal void Seek(double seconds)
		{
			double old = position;
			position = Math.Max(0, seconds);
			if (PositionChange != null) PositionChange(this, new _WMPOCXEvents_PositionChangeEvent(old, position));
			Invalidate();
		}

		internal void SetState(WMPPlayState newState)
		{
			if (url.Length == 0 && newState != WMPPlayState.wmppsUndefined) return;
			state = newState;
			clock.Enabled = Rate != 0;
			Invalidate();
			if (PlayStateChange != null) PlayStateChange(this, new _WMPOCXEvents_PlayStateChangeEvent((int)newState));
		}

		private static string LocalPath(string url)
		{
			if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) return new Uri(url).LocalPath;
			return url.Contains("://") ? null : url;
		}

		/// <summary>Length in seconds of a PCM wave file (RIFF header: byte rate at 28, data chunk size); 0 otherwise.</summary>
		private static double WaveDuration(string path)
		{
			try
			{
				if (path == null || !path.EndsWith(".wav", StringComparison.OrdinalIgnoreCase) || !File.Exists(path)) return 0;
				using (BinaryReader r = new BinaryReader(File.OpenRead(path)))
				{
					r.BaseStream.Position = 28;
					int byteRate = r.ReadInt32();
					r.BaseStream.Position = 40;
					return byteRate > 0 ? r.ReadInt32() / (double)byteRate : 0;
				}
			}
			catch (IOException) { return 0; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			string text = state + "  " + currentMedia.getItemInfo("Title") + "  " + TimeSpan.FromSeconds((int)position);
			e.Graphics.DrawString(text, Font, Brushes.White, 4, 4);
		}

		private static short ActiveXButton(MouseButtons b)
		{
			return (short)(b == MouseButtons.Left ? 1 : b == MouseButtons.Right ? 2 : b == MouseButtons.Middle ? 4 : 0);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (MouseDownEvent != null) MouseDownEvent(this, new _WMPOCXEvents_MouseDownEvent(ActiveXButton(e.Button), (short)((int)ModifierKeys >> 16), e.X, e.Y));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (MouseUpEvent != null) MouseUpEvent(this, new _WMPOCXEvents_MouseUpEvent(ActiveXButton(e.Button), (short)((int)ModifierKeys >> 16), e.X, e.Y));
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (KeyDownEvent != null) KeyDownEvent(this, new _WMPOCXEvents_KeyDownEvent((short)e.KeyCode, (short)((int)e.Modifiers >> 16)));
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (KeyUpEvent != null) KeyUpEvent(this, new _WMPOCXEvents_KeyUpEvent((short)e.KeyCode, (short)((int)e.Modifiers >> 16)));
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (KeyPressEvent != null) KeyPressEvent(this, new _WMPOCXEvents_KeyPressEvent((short)e.KeyChar));
		}

		public void BeginInit() { }
		public void EndInit() { }

		protected override void Dispose(bool disposing)
		{
			if (disposing) clock.Dispose();
			base.Dispose(disposing);
		}
	}
}
