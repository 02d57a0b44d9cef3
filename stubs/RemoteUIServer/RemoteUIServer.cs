// Stand-in for the remote UI server (the PC side of a remote UI session), on 127.0.0.1 only. It speaks the
// RemoteUIService framing: offers a list of UIs, keeps a connection stack per Connect/Disconnect, draws the
// current UI (its name, the inputs it received, the media state the client reports) and sends it as frames in
// the encoding the client asked for, and sends surfaces, the LCD text (custom command 20001) and media commands
// when told to on its console. Every input and report it receives is printed and kept in Received.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Intel.UPNP.RUI;
using Message = Intel.UPNP.RUI.RemoteUIService.Message;

namespace RemoteUIServer
{
	public class RemoteUIServerStandIn : IDisposable
	{
		private static readonly ImageFormat[] Encodings = { ImageFormat.Jpeg, ImageFormat.Png, ImageFormat.Bmp, ImageFormat.Gif, ImageFormat.Tiff };
		private readonly TcpListener listener;
		private readonly ArrayList channels = new ArrayList();     // string[] { name, uri }
		private readonly ArrayList connections = new ArrayList();  // uri, current first
		private int channelUpdateId = 1, connectionUpdateId = 1;
		private NetworkStream client;
		private int encoding = 1;
		private Size size = new Size(640, 480);
		private string mediaReport = "";

		/// <summary>Inputs and reports received, one line each, e.g. "KeyPress 4142" or "MediaPlay 2,2,song.mp3".</summary>
		public readonly ArrayList Received = ArrayList.Synchronized(new ArrayList());
		/// <summary>The encoding (1..5) of the last frame sent.</summary>
		public int LastFrameEncoding;

		public RemoteUIServerStandIn(int port)
		{
			AddChannel("Media Center", "rui://127.0.0.1/media-center");
			AddChannel("Photo Viewer", "rui://127.0.0.1/photo-viewer");
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Thread accept = new Thread(new ThreadStart(AcceptLoop));
			accept.IsBackground = true;
			accept.Start();
		}

		public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

		public void AddChannel(string name, string uri)
		{
			lock (this)
			{
				channels.Add(new string[] { name, uri });
				channelUpdateId++;
			}
			SendChannels();
		}

		private void AcceptLoop()
		{
			try
			{
				while (true)
				{
					TcpClient c = listener.AcceptTcpClient();
					Thread session = new Thread(delegate() { Serve(c); });
					session.IsBackground = true;
					session.Start();
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}

		private void Serve(TcpClient c)
		{
			NetworkStream s = c.GetStream();
			try
			{
				while (true)
				{
					BinaryReader r;
					Message code = RemoteUIService.ReadMessage(s, out r);
					Handle(s, code, r);
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			lock (this) if (client == s) client = null;
			c.Close();
			Console.WriteLine("client left");
		}

		private void Handle(NetworkStream s, Message code, BinaryReader r)
		{
			switch (code)
			{
				case Message.Hello:
					lock (this)
					{
						encoding = r.ReadInt32();
						size = new Size(r.ReadInt32(), r.ReadInt32());
						client = s;
					}
					Console.WriteLine("client joined: encoding " + encoding + ", " + size.Width + "x" + size.Height);
					SendChannels();
					SendConnections();
					SendFrame(false);
					return;
				case Message.Connect:
				case Message.Disconnect:
				{
					string[] path = r.ReadString().Split(',');
					lock (this)
					{
						// The first element of a path is the profile (0); the UIs follow.
						for (int i = path.Length - 1; i >= 1; i--)
						{
							connections.Remove(path[i]);
							if (code == Message.Connect && FindChannel(path[i]) != null) connections.Insert(0, path[i]);
						}
						connectionUpdateId++;
					}
					Log(code + " " + string.Join(",", path));
					Send(code == Message.Connect ? Message.ConnectReply : Message.DisconnectReply, ConnectionPath());
					SendConnections();
					SendFrame(false);
					return;
				}
				case Message.KeyDown:
				case Message.KeyUp:
				case Message.KeyPress:
					Log(code + " 0x" + r.ReadInt32().ToString("x"));
					break;
				case Message.MouseDown:
				case Message.MouseUp:
					Log(code + " " + r.ReadInt32() + "," + r.ReadInt32() + " button " + r.ReadInt32());
					break;
				case Message.Repaint:
					Log("Repaint");
					SendFrame(false);
					return;
				case Message.MediaPlay:
					mediaReport = "type " + r.ReadInt32() + ", state " + r.ReadInt32() + ", " + r.ReadString();
					Log("MediaPlay " + mediaReport);
					break;
				case Message.MediaVolume:
					Log("MediaVolume mute " + r.ReadBoolean() + ", volume " + r.ReadInt32());
					break;
				case Message.MediaPosition:
					Log("MediaPosition " + r.ReadInt32());
					break;
				case Message.MediaPlayRate:
					Log("MediaPlayRate " + r.ReadInt32());
					break;
				case Message.MediaMetadata:
					Log("MediaMetadata " + r.ReadString());
					break;
			}
			// An input only redraws the part of the UI that lists the inputs.
			SendFrame(true);
		}

		private void Log(string line)
		{
			Received.Add(line);
			Console.WriteLine("received " + line);
		}

		private string[] FindChannel(string uri)
		{
			foreach (string[] ch in channels) if (ch[1] == uri) return ch;
			return null;
		}

		private string ConnectionPath()
		{
			lock (this) return "0" + (connections.Count == 0 ? "" : "," + string.Join(",", (string[])connections.ToArray(typeof(string))));
		}

		private void Send(Message code, params object[] values)
		{
			NetworkStream s = client;
			if (s == null) return;
			try { RemoteUIService.WriteMessage(s, code, values); }
			catch (IOException) { }
			catch (ObjectDisposedException) { }
		}

		private void SendChannels()
		{
			ArrayList values = new ArrayList();
			lock (this)
			{
				values.Add(channelUpdateId);
				values.Add(channels.Count);
				foreach (string[] ch in channels) { values.Add(ch[0]); values.Add(ch[1]); }
			}
			Send(Message.Channels, values.ToArray());
		}

		private void SendConnections()
		{
			ArrayList values = new ArrayList();
			lock (this)
			{
				values.Add(connectionUpdateId);
				values.Add(connections.Count);
				values.AddRange(connections);
			}
			Send(Message.Connections, values.ToArray());
		}

		/// <summary>Draws the current UI and sends it whole, or only the band that lists the inputs.</summary>
		public void SendFrame(bool inputsOnly)
		{
			if (client == null) return;
			Rectangle band;
			byte[] data;
			int enc;
			lock (this)
			{
				enc = encoding;
				using (Bitmap ui = DrawUI(out band))
				{
					Rectangle part = inputsOnly ? Rectangle.Intersect(band, new Rectangle(Point.Empty, size)) : new Rectangle(Point.Empty, size);
					if (part.Width <= 0 || part.Height <= 0) return;
					band = part;
					using (Bitmap piece = ui.Clone(part, PixelFormat.Format24bppRgb))
					using (MemoryStream m = new MemoryStream())
					{
						piece.Save(m, Encodings[Math.Max(1, Math.Min(5, enc)) - 1]);
						data = m.ToArray();
					}
				}
			}
			Send(Message.Frame, band.X, band.Y, data);
			LastFrameEncoding = enc;
		}

		private Bitmap DrawUI(out Rectangle inputBand)
		{
			Bitmap ui = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
			string current = connections.Count == 0 ? null : (string)connections[0];
			string[] ch = current == null ? null : FindChannel(current);
			Color[] colors = { Color.DarkSlateBlue, Color.DarkGreen, Color.DarkRed, Color.DarkOrange, Color.Teal };
			using (Graphics g = Graphics.FromImage(ui))
			using (Font big = new Font("Arial", 20F, FontStyle.Bold))
			using (Font small = new Font("Arial", 10F))
			{
				g.Clear(ch == null ? Color.Black : colors[channels.IndexOf(ch) % colors.Length]);
				g.DrawString(ch == null ? "No UI connected" : ch[0], big, Brushes.White, 16, 16);
				g.DrawString("Connections: " + connections.Count + "   Media: " + mediaReport, small, Brushes.LightGray, 16, 56);
				inputBand = new Rectangle(16, 80, size.Width - 32, 10 * small.Height + 8);
				g.FillRectangle(Brushes.Black, inputBand);
				object[] lines = Received.ToArray();
				for (int i = Math.Max(0, lines.Length - 10), y = inputBand.Y + 4; i < lines.Length; i++, y += small.Height)
					g.DrawString((string)lines[i], small, Brushes.Yellow, inputBand.X + 4, y);
			}
			return ui;
		}

		// Commands to the client, as the server's UI would give them.
		public void Surface(int id, int x, int y, int w, int h) { Send(Message.SurfaceAllocate, id, x, y, w, h); }
		public void Lcd(string text)
		{
			byte[] t = Encoding.UTF8.GetBytes(text);
			byte[] data = new byte[4 + t.Length];   // 4 bytes ahead of the text, which the client skips
			t.CopyTo(data, 4);
			Send(Message.CustomCommand, (ushort)20001, data);
		}
		public void Play(int mediatype, string uri) { Send(Message.PlayCommand, mediatype, 2, uri); }
		public void PlayRate(int rate) { Send(Message.PlayRateCommand, rate); }
		public void Volume(sbyte mute, int volume) { Send(Message.VolumeCommand, mute, volume); }
		public void Seek(int milliseconds) { Send(Message.SeekCommand, milliseconds); }
		public void Position(int milliseconds) { Send(Message.PositionCommand, milliseconds); }
		public void RequestRepaint() { Send(Message.RepaintRequest); }

		public void Dispose()
		{
			listener.Stop();
			NetworkStream s = client;
			if (s != null) s.Close();
		}

		private const string Help =
			"commands: channel <name> <uri> | surface <id> <x> <y> <w> <h> | lcd <text> | play <type> <uri> |\n" +
			"  rate <n> (0 stop, 1 pause, 2 play, 3-5 forward, 6-8 reverse, 1001 toggle) | pause | stop | seek <ms> |\n" +
			"  position <ms> | volume <mute 0/1/-1> <volume, -1 up, -2 down> | repaint | frame | quit";

		public static void Main(string[] args)
		{
			RemoteUIServerStandIn server = new RemoteUIServerStandIn(args.Length > 0 ? int.Parse(args[0]) : 4400);
			Console.WriteLine("remote UI server stand-in on 127.0.0.1:" + server.Port);
			Console.WriteLine(Help);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string[] a = line.Trim().Split(new char[] { ' ' }, 3);
				try
				{
					switch (a[0])
					{
						case "channel": server.AddChannel(a[1], a[2]); break;
						case "surface":
							string[] n = line.Trim().Split(' ');
							server.Surface(int.Parse(n[1]), int.Parse(n[2]), int.Parse(n[3]), int.Parse(n[4]), int.Parse(n[5]));
							break;
						case "lcd": server.Lcd(line.Trim().Substring(3).Trim()); break;
						case "play": server.Play(int.Parse(a[1]), a[2]); break;
						case "rate": server.PlayRate(int.Parse(a[1])); break;
						case "pause": server.PlayRate(1); break;
						case "stop": server.PlayRate(0); break;
						case "seek": server.Seek(int.Parse(a[1])); break;
						case "position": server.Position(int.Parse(a[1])); break;
						case "volume": server.Volume(sbyte.Parse(a[1]), int.Parse(a[2])); break;
						case "repaint": server.RequestRepaint(); break;
						case "frame": server.SendFrame(false); break;
						case "quit": server.Dispose(); return;
						case "": break;
						default: Console.WriteLine(Help); break;
					}
				}
				catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
				{
					Console.WriteLine(Help);
				}
			}
			// Without a console (stdin closed) the server keeps serving until it is killed.
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
