/*
 * The constructor starts a background reader thread. That thread connects, sends Hello with the
 * frame buffer's size, then reads messages in a loop and hands each one to Dispatch. Dispatch
 * parses the payload on the reader thread and uses Post to carry the state change or event over to
 * the surface's thread. Sends from any thread go through Send under sendLock, which also guards
 * client and stream against the reader's reconnects and against Dispose. Connect and Disconnect
 * block their caller until the reader passes back the reply through reply and replyReady. Frames
 * are drawn into FrameBuffer, which PaintSink copies to the surface.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Intel.Utilities;
using RemoteUIClient;

namespace Intel.UPNP.RUI
{
	/// <summary>
	/// Client end of a remote UI session over one TCP connection to the remote UI server. Every
	/// message is framed as a 2-byte message code, a 4-byte payload length and the payload, all
	/// little-endian; strings are length-prefixed UTF-8. The client opens with Hello (image
	/// encoding and surface size), then the server sends its channel and connection lists and the
	/// frames of the current UI, encoded as the client asked. While the server is not reachable the
	/// service tries again every second. Events are raised on the thread of the surface control.
	/// </summary>
	public class RemoteUIService : IDisposable
	{
		/// <summary>
		/// Codes go on the wire as ushort. Client codes count up from Hello = 1 to MediaMetadata =
		/// 14, and server codes from Channels = 101 to PositionCommand = 113. Dispatch ignores any
		/// code that has no case.
		/// </summary>
		public enum Message : ushort
		{
			// client to server
			Hello = 1, Connect, Disconnect, KeyDown, KeyUp, KeyPress, MouseDown, MouseUp, Repaint,
			MediaPlay, MediaVolume, MediaPosition, MediaPlayRate, MediaMetadata,
			// server to client
			Channels = 101, ConnectReply, DisconnectReply, Connections, Frame, SurfaceAllocate, CustomCommand,
			RepaintRequest, PlayCommand, PlayRateCommand, VolumeCommand, SeekCommand, PositionCommand,
		}

		public delegate void SurfaceAllocationHandler(RemoteUIService sender, int surfaceId, int X, int Y, int W, int H);
		public delegate void CustomCommandHandler(RemoteUIService sender, ushort command, byte[] data, int length);
		public delegate void RepaintHandler(RemoteUIService sender);
		public delegate void MediaPlayHandler(RemoteUIService sender, int mediatype, int mediastate, String mediauri);
		public delegate void MediaPlayRateHandler(RemoteUIService sender, int rate);
		public delegate void MediaVolumeHandler(RemoteUIService sender, SByte mute, int volume);
		public delegate void MediaSeekHandler(RemoteUIService sender, int seek);
		public delegate void MediaPositionHandler(RemoteUIService sender, int position);

		public event SurfaceAllocationHandler OnSurfaceAllocate;
		public event CustomCommandHandler OnCustomCommand;
		public event RepaintHandler OnRepaint;
		public event MediaPlayHandler OnMediaPlay;
		public event MediaPlayRateHandler OnMediaPlayRate;
		public event MediaVolumeHandler OnMediaVolume;
		public event MediaSeekHandler OnMediaSeek;
		public event MediaPositionHandler OnMediaPosition;
		public event EventHandler OnStateChanged;
		public event EventHandler OnChannelsChanged;

		private readonly Control surface;
		private readonly string host;
		private readonly int port;
		private readonly int imageEncoding;
		/// <summary>
		/// Set only by Dispose. Run checks it before each connect and waits on it between retries,
		/// and Post checks it so that no queued update runs after disposal.
		/// </summary>
		private readonly ManualResetEvent stopping = new ManualResetEvent(false);
		/// <summary>
		/// Each Set wakes a single waiting Request. Request resets it before sending, which drops a
		/// reply that came after an earlier request had given up.
		/// </summary>
		private readonly AutoResetEvent replyReady = new AutoResetEvent(false);
		/// <summary>
		/// Guards client and stream. Send holds it for a whole write, Run holds it while it
		/// installs or clears the connection, and Dispose holds it while it closes.
		/// </summary>
		private readonly object sendLock = new object();
		private TcpClient client;
		private NetworkStream stream;
		/// <summary>
		/// Written by the reader thread just before replyReady is set.
		/// </summary>
		private string reply;
		/// <summary>
		/// Replaced as a whole list on the surface's thread and never edited in place. The
		/// Get...List methods return the live reference.
		/// </summary>
		private ArrayList channels = new ArrayList();
		private ArrayList connections = new ArrayList();
		private int channelUpdateId;
		private int connectionUpdateId;
		private bool debugMode;
		private Rectangle lastUpdate;

		/// <summary>Image of the remote surface, the size of the surface control when the service started.</summary>
		public Bitmap FrameBuffer { get; private set; }

		/// <summary>True while the server is reached and holds at least one UI connection for this client.</summary>
		public bool Connected { get { return stream != null && connections.Count > 0; } }

		/// <summary>When set, the region of the last frame update is outlined in red on the surface.</summary>
		public bool DisplayUpdateDebugMode
		{
			get { return debugMode; }
			// Invalidates so that the red outline appears or vanishes at once.
			set { debugMode = value; surface.Invalidate(); }
		}

		/// <param name="imageEncoding">1 JPEG, 2 PNG, 3 BMP, 4 GIF, 5 TIFF</param>
		public RemoteUIService(Control surface, string host, int port, int imageEncoding)
		{
			this.surface = surface;
			this.host = host;
			this.port = port;
			this.imageEncoding = imageEncoding;
			// A control that is minimized or not yet laid out can report a zero size, which Bitmap
			// rejects, so the buffer is at least 1×1. Its size is fixed here and is the size Hello
			// announces.
			FrameBuffer = new Bitmap(Math.Max(1, surface.ClientSize.Width), Math.Max(1, surface.ClientSize.Height));
			using (Graphics g = Graphics.FromImage(FrameBuffer)) g.Clear(Color.Black);
			// Removed again in Dispose.
			surface.Paint += new PaintEventHandler(PaintSink);
			InstanceTracker.Add(this);
			Thread reader = new Thread(new ThreadStart(Run));
			// A background thread does not keep the process alive after the window closes.
			reader.IsBackground = true;
			reader.Name = "RemoteUIService";
			reader.Start();
		}

		public ArrayList GetChannelList() { return channels; }
		public ArrayList GetConnectionsList() { return connections; }
		public int GetChannelUpdateId() { return channelUpdateId; }
		public int GetConnectionUpdateId() { return connectionUpdateId; }

		/// <summary>Asks the server to open the UIs of a path ("0,uri,..."); the answer is its connection list in the same form.</summary>
		public void Connect(string path, out string connectionpath) { connectionpath = Request(Message.Connect, path); }
		/// <summary>
		/// Same as Connect, but it asks the server to close the connections of the path.
		/// </summary>
		public void Disconnect(string path, out string connectionpath) { connectionpath = Request(Message.Disconnect, path); }

		public void SendKeyDown(int key) { Send(Message.KeyDown, key); }
		public void SendKeyUp(int key) { Send(Message.KeyUp, key); }
		public void SendKeyPress(int key) { Send(Message.KeyPress, key); }
		public void SendMouseDownInput(int x, int y, int button) { Send(Message.MouseDown, x, y, button); }
		public void SendMouseUpInput(int x, int y, int button) { Send(Message.MouseUp, x, y, button); }
		public void SendRepaint() { Send(Message.Repaint); }
		/// <summary>
		/// Null strings go out as "", because null matches no case in WriteMessage and would throw.
		/// </summary>
		public void SendMediaPlay(int mediatype, int mediastate, string mediauri) { Send(Message.MediaPlay, mediatype, mediastate, mediauri ?? ""); }
		/// <summary>
		/// The mute flag goes out as a single bool byte.
		/// </summary>
		public void SendMediaVolume(bool mute, int volume) { Send(Message.MediaVolume, mute, volume); }
		public void SendMediaPosition(int position) { Send(Message.MediaPosition, position); }
		public void SendMediaPlayRate(int rate) { Send(Message.MediaPlayRate, rate); }
		public void SendMediaMetadata(string metadata) { Send(Message.MediaMetadata, metadata ?? ""); }

		/// <summary>
		/// Returns "" when there is no connection, when the write fails, or when no reply arrives
		/// within 5000 ms.
		/// </summary>
		private string Request(Message code, string path)
		{
			replyReady.Reset();
			if (!Send(code, path)) return "";
			return replyReady.WaitOne(5000) ? reply : "";
		}

		/// <summary>
		/// Reports a dropped or missing connection by returning false rather than throwing. An
		/// ArgumentException from WriteMessage is not caught.
		/// </summary>
		private bool Send(Message code, params object[] values)
		{
			lock (sendLock)
			{
				if (stream == null) return false;
				try
				{
					WriteMessage(stream, code, values);
					EventLogger.Log("RUI sent " + code + " " + string.Join(",", Array.ConvertAll(values, v => Convert.ToString(v))));
					return true;
				}
				catch (Exception e) when (e is IOException || e is ObjectDisposedException) { return false; }
			}
		}

		/// <summary>Writes one message: code, payload length, payload (int, bool, sbyte, ushort, string, byte[] with its length).</summary>
		public static void WriteMessage(Stream s, Message code, params object[] values)
		{
			// Example: Send(KeyDown, 65) builds the payload 41 00 00 00, so the frame is 04 00,
			// then 04 00 00 00, then 41 00 00 00, ten bytes in all. A string is written as
			// BinaryWriter's 7-bit length prefix followed by its UTF-8 bytes.
			MemoryStream body = new MemoryStream();
			BinaryWriter w = new BinaryWriter(body, Encoding.UTF8);
			foreach (object v in values)
			{
				switch (v)
				{
					case int i: w.Write(i); break;
					case bool b: w.Write(b); break;
					case sbyte sb: w.Write(sb); break;
					case ushort u: w.Write(u); break;
					case string t: w.Write(t); break;
					case byte[] data: w.Write(data.Length); w.Write(data); break;
					default: throw new ArgumentException("No wire form for " + v);
				}
			}
			w.Flush();
			// The frame is built whole so that a single Write puts it out. Locking on the stream
			// keeps concurrent writers from interleaving their frames.
			byte[] frame = new byte[6 + body.Length];
			BitConverter.GetBytes((ushort)code).CopyTo(frame, 0);
			BitConverter.GetBytes((int)body.Length).CopyTo(frame, 2);
			body.ToArray().CopyTo(frame, 6);
			lock (s) s.Write(frame, 0, frame.Length);
		}

		/// <summary>Reads one message; its payload comes back as a reader. Throws EndOfStreamException when the peer closed.</summary>
		public static Message ReadMessage(Stream s, out BinaryReader payload)
		{
			// The code sits in bytes 0–1 and the payload length in bytes 2–5.
			byte[] head = ReadExactly(s, 6);
			int length = BitConverter.ToInt32(head, 2);
			// The whole payload is read before any parsing. A message that is skipped or only
			// partly read therefore never misaligns the next header.
			payload = new BinaryReader(new MemoryStream(ReadExactly(s, length)), Encoding.UTF8);
			return (Message)BitConverter.ToUInt16(head, 0);
		}

		private static byte[] ReadExactly(Stream s, int count)
		{
			byte[] data = new byte[count];
			// Read may return fewer bytes than asked for, so the loop goes on until count is
			// reached. A return of 0 means the peer closed, and EndOfStreamException, an
			// IOException, ends the session in Run. With count 0 an empty array comes back.
			for (int done = 0, n; done < count; done += n)
				if ((n = s.Read(data, done, count - done)) <= 0) throw new EndOfStreamException();
			return data;
		}

		private void Run()
		{
			while (!stopping.WaitOne(0))
			{
				try
				{
					TcpClient c = new TcpClient();
					c.Connect(host, port);
					NetworkStream s = c.GetStream();
					// Checking stopping again under the lock means a Dispose that ran during the
					// blocking Connect is not undone by installing a new connection.
					lock (sendLock)
					{
						if (stopping.WaitOne(0)) { c.Close(); return; }
						client = c;
						stream = s;
					}
					EventLogger.Log("RUI connected to " + host + ":" + port);
					// Sent only after stream is set, because Send returns false without a stream.
					Send(Message.Hello, imageEncoding, FrameBuffer.Width, FrameBuffer.Height);
					Post(delegate { if (OnStateChanged != null) OnStateChanged(this, EventArgs.Empty); });
					// Leaves only through an exception, for example when the server closes or
					// Dispose closes the client.
					while (true)
					{
						BinaryReader r;
						Message code = ReadMessage(s, out r);
						EventLogger.Log("RUI received " + code);
						Dispatch(code, r);
					}
				}
				catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
				// wasUp tells a lost session apart from a failed connect attempt. The lists are
				// cleared and listeners told once per lost session, not on every retry.
				bool wasUp;
				lock (sendLock)
				{
					wasUp = stream != null;
					if (client != null) client.Close();
					client = null;
					stream = null;
				}
				if (wasUp)
					Post(delegate
					{
						// With the server gone, neither its UIs nor its connections are there.
						channels = new ArrayList();
						connections = new ArrayList();
						if (OnChannelsChanged != null) OnChannelsChanged(this, EventArgs.Empty);
						if (OnStateChanged != null) OnStateChanged(this, EventArgs.Empty);
					});
				// Waits one second before retrying, or returns at once when Dispose sets stopping.
				stopping.WaitOne(1000);
			}
		}

		private void Dispatch(Message code, BinaryReader r)
		{
			switch (code)
			{
				case Message.Channels:
				{
					// The payload holds an update id, a count, and then one Name and URI string
					// pair per UI.
					int id = r.ReadInt32();
					ArrayList list = new ArrayList();
					for (int n = r.ReadInt32(); n > 0; n--) list.Add(new RemoteChannelInfo(r.ReadString(), r.ReadString()));
					// The list is filled on the reader thread and swapped in on the surface's
					// thread, so handlers never see it half-filled.
					Post(delegate
					{
						channels = list;
						channelUpdateId = id;
						if (OnChannelsChanged != null) OnChannelsChanged(this, EventArgs.Empty);
					});
					break;
				}
				case Message.Connections:
				{
					int id = r.ReadInt32();
					ArrayList list = new ArrayList();
					for (int n = r.ReadInt32(); n > 0; n--) list.Add(new RemoteConnectionInfo(r.ReadString()));
					Post(delegate
					{
						connections = list;
						connectionUpdateId = id;
						// Raises OnStateChanged rather than OnChannelsChanged, because Connected
						// depends on how many connections there are.
						if (OnStateChanged != null) OnStateChanged(this, EventArgs.Empty);
					});
					break;
				}
				case Message.ConnectReply:
				case Message.DisconnectReply:
					// Both replies share the single reply slot.
					reply = r.ReadString();
					replyReady.Set();
					break;
				case Message.Frame:
				{
					int x = r.ReadInt32(), y = r.ReadInt32();
					Bitmap image;
					try
					{
						// The payload holds x, y and then the image bytes after an int length. The
						// copy into a new Bitmap lets the decoded image be disposed. Data that
						// cannot be decoded throws ArgumentException, and the frame is dropped.
						using (Image decoded = Image.FromStream(new MemoryStream(r.ReadBytes(r.ReadInt32()))))
							image = new Bitmap(decoded);
					}
					catch (ArgumentException) { EventLogger.Log("RUI frame not decoded"); break; }
					// FrameBuffer is touched only on the surface's thread, as PaintSink is.
					Post(delegate { Draw(x, y, image); });
					break;
				}
				case Message.SurfaceAllocate:
				{
					int id = r.ReadInt32(), x = r.ReadInt32(), y = r.ReadInt32(), w = r.ReadInt32(), h = r.ReadInt32();
					Post(delegate { if (OnSurfaceAllocate != null) OnSurfaceAllocate(this, id, x, y, w, h); });
					break;
				}
				case Message.CustomCommand:
				{
					ushort command = r.ReadUInt16();
					byte[] data = r.ReadBytes(r.ReadInt32());
					// The handler receives the payload and its length separately.
					Post(delegate { if (OnCustomCommand != null) OnCustomCommand(this, command, data, data.Length); });
					break;
				}
				case Message.RepaintRequest:
					Post(delegate { if (OnRepaint != null) OnRepaint(this); });
					break;
				case Message.PlayCommand:
				{
					int type = r.ReadInt32(), state = r.ReadInt32();
					string uri = r.ReadString();
					Post(delegate { if (OnMediaPlay != null) OnMediaPlay(this, type, state, uri); });
					break;
				}
				case Message.PlayRateCommand:
				{
					int rate = r.ReadInt32();
					Post(delegate { if (OnMediaPlayRate != null) OnMediaPlayRate(this, rate); });
					break;
				}
				case Message.VolumeCommand:
				{
					// The server sends mute as one signed byte, ahead of the volume.
					sbyte mute = r.ReadSByte();
					int volume = r.ReadInt32();
					Post(delegate { if (OnMediaVolume != null) OnMediaVolume(this, mute, volume); });
					break;
				}
				case Message.SeekCommand:
				{
					int seek = r.ReadInt32();
					Post(delegate { if (OnMediaSeek != null) OnMediaSeek(this, seek); });
					break;
				}
				case Message.PositionCommand:
				{
					int position = r.ReadInt32();
					Post(delegate { if (OnMediaPosition != null) OnMediaPosition(this, position); });
					break;
				}
			}
		}

		/// <summary>Runs an update on the surface's thread, unless the service was disposed meanwhile.</summary>
		private void Post(MethodInvoker update)
		{
			try
			{
				// BeginInvoke throws InvalidOperationException when the control has no handle, and
				// the update is then dropped. stopping is checked again at run time, because an
				// update can be queued before Dispose.
				surface.BeginInvoke(new MethodInvoker(delegate { if (!stopping.WaitOne(0)) update(); }));
			}
			catch (InvalidOperationException) { }
		}

		private void Draw(int x, int y, Bitmap image)
		{
			using (Graphics g = Graphics.FromImage(FrameBuffer)) g.DrawImageUnscaled(image, x, y);
			// Example: in debug mode with a previous update at (0,0,100,50) and a new one at
			// (200,100,40,40), the invalidated area is the union (0,0,240,140), so the old outline
			// gets painted over.
			Rectangle updated = new Rectangle(x, y, image.Width, image.Height);
			image.Dispose();
			// In debug mode the outline of the previous update is erased too.
			surface.Invalidate(debugMode ? Rectangle.Union(updated, lastUpdate) : updated);
			lastUpdate = updated;
		}

		private void PaintSink(object sender, PaintEventArgs e)
		{
			e.Graphics.DrawImageUnscaled(FrameBuffer, 0, 0);
			// Before the first frame lastUpdate is empty, so nothing is outlined. The size is
			// drawn less one pixel because DrawRectangle covers width+1 pixels, which keeps the
			// outline inside the updated area.
			if (debugMode && lastUpdate.Width > 0)
				e.Graphics.DrawRectangle(Pens.Red, lastUpdate.X, lastUpdate.Y, lastUpdate.Width - 1, lastUpdate.Height - 1);
		}

		public void Dispose()
		{
			// Setting stopping first stops the retry loop and any queued updates. Closing the
			// client makes the reader's blocking Read fail, and that ends the thread.
			stopping.Set();
			// A new delegate with the same target and method removes the handler added in the
			// constructor.
			surface.Paint -= new PaintEventHandler(PaintSink);
			lock (sendLock)
			{
				if (client != null) client.Close();
				client = null;
				stream = null;
			}
		}
	}
}
