// Part of the replacement for the UPnP stack library (Intel.UPNP): the loopback HTTP listener that
// receives the event notifications (NOTIFY) of the services this process has subscribed to.
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;

namespace Intel.UPNP
{
	internal static class EventListener
	{
		private static HttpListener listener;
		private static string prefix;
		private static readonly Hashtable services = Hashtable.Synchronized(new Hashtable());

		/// <summary>Starts the listener once and returns the callback URL for this service.</summary>
		internal static string Register(UPnPService service)
		{
			lock (services)
			{
				if (listener == null)
				{
					TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
					probe.Start();
					int port = ((IPEndPoint)probe.LocalEndpoint).Port;
					probe.Stop();
					prefix = "http://127.0.0.1:" + port + "/";
					listener = new HttpListener();
					listener.Prefixes.Add(prefix);
					listener.Start();
					Thread t = new Thread(Serve);
					t.IsBackground = true;
					t.Start();
				}
				string key = "event" + services.Count;
				foreach (DictionaryEntry e in services) if (e.Value == service) key = (string)e.Key;
				services[key] = service;
				return prefix + key;
			}
		}

		private static void Serve()
		{
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				UPnPService service = (UPnPService)services[context.Request.Url.AbsolutePath.Trim('/')];
				context.Response.StatusCode = 412;
				if (service != null && context.Request.HttpMethod == "NOTIFY")
				{
					try
					{
						XmlDocument doc = new XmlDocument();
						doc.Load(context.Request.InputStream);
						service.HandleEvent(doc);
						context.Response.StatusCode = 200;
					}
					catch (Exception) { context.Response.StatusCode = 400; }
				}
				context.Response.Close();
			}
		}
	}
}
