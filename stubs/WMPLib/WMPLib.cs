// Stand-in for the media player's type library (WMPLib): the play states and the media, settings and
// controls objects that the remote UI client uses. The player itself is AxWMPLib.AxWindowsMediaPlayer.
using System;
using System.IO;

namespace WMPLib
{
	public enum WMPPlayState
	{
		wmppsUndefined = 0,
		wmppsStopped = 1,
		wmppsPaused = 2,
		wmppsPlaying = 3,
		wmppsScanForward = 4,
		wmppsScanReverse = 5,
		wmppsBuffering = 6,
		wmppsTransitioning = 9,
	}

	/// <summary>The media item at the player's URL; it knows what its name and extension tell.</summary>
	public class IWMPMedia
	{
		private readonly string url;
		private readonly double duration;

		public IWMPMedia(string url, double duration)
		{
			this.url = url ?? "";
			this.duration = duration;
		}

		public string getItemInfo(string name)
		{
			string path = url.Split('?')[0];
			switch (name)
			{
				case "Title":
					return Path.GetFileNameWithoutExtension(path);
				case "Duration":
					return duration > 0 ? duration.ToString(System.Globalization.CultureInfo.InvariantCulture) : "";
				case "MediaType":
					if (url.Length == 0) return "";
					switch (Path.GetExtension(path).ToLowerInvariant())
					{
						case ".mp3": case ".wav": case ".wma": case ".ogg": case ".flac": case ".m4a":
							return "audio";
						case "": case ".asx": case ".pls": case ".m3u":
							return url.Contains("://") && !url.StartsWith("file:") ? "radio" : "audio";
						default:
							return "video";
					}
			}
			return "";
		}
	}

	public class IWMPSettings
	{
		private int vol = 50;
		public bool mute;
		/// <summary>0..100, as the player keeps it.</summary>
		public int volume { get { return vol; } set { vol = Math.Max(0, Math.Min(100, value)); } }
	}

	/// <summary>Transport controls; the owning player carries them out.</summary>
	public class IWMPControls
	{
		private readonly AxWMPLib.AxWindowsMediaPlayer player;
		internal IWMPControls(AxWMPLib.AxWindowsMediaPlayer player) { this.player = player; }
		public void play() { player.Play(); }
		public void pause() { player.SetState(WMPPlayState.wmppsPaused); }
		public void stop() { player.Stop(); }
		public void fastForward() { player.SetState(WMPPlayState.wmppsScanForward); }
		public void fastReverse() { player.SetState(WMPPlayState.wmppsScanReverse); }
		public double currentPosition { get { return player.Position; } set { player.Seek(value); } }
	}
}
