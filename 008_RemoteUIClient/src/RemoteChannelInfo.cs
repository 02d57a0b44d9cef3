using System;

namespace RemoteUIClient
{
	/// <summary>A UI that the remote UI server offers.</summary>
	public class RemoteChannelInfo
	{
		public string Name;
		public string URI;

		public RemoteChannelInfo(string name, string uri)
		{
			Name = name;
			URI = uri;
		}
	}

	/// <summary>A UI connection the server holds open for this client; the first is the current one.</summary>
	public class RemoteConnectionInfo
	{
		public string URI;

		public RemoteConnectionInfo(string uri)
		{
			URI = uri;
		}
	}
}
