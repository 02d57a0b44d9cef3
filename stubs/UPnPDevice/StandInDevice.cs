// Stand-in for a UPnP device on the network: it serves a device description and the service
// descriptions (SCPD files) named in it over HTTP on 127.0.0.1 only (no discovery, no multicast),
// answers SOAP actions from the request and the service description, and events changed state
// variables to its subscribers. The service model is read with the UPnP stack replacement.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Intel.UPNP;

namespace UPnPDeviceStandIn
{
	/// <summary>
	/// Loads the device description with the UPnP stack, gathers the services of the device and its
	/// embedded devices, and maps each service's SCPD, control and event paths to that service,
	/// then starts a listener thread and a notify thread. Serve passes each request to Answer,
	/// which serves the files, runs SOAP actions through Invoke, or adds and removes subscribers.
	/// Invoke and a new subscription call Event, which queues a property set with a per-subscriber
	/// sequence number that Notify posts as a NOTIFY request. The services lock guards the state
	/// values and the subscribers lock guards the subscriber records.
	/// </summary>
	public class StandInDevice : IDisposable
	{
		/// <summary>The URL a control point builds the device from.</summary>
		public readonly string DescriptionURL;
		private readonly HttpListener listener = new HttpListener();
		private readonly Hashtable files = new Hashtable();      // path -> served text
		private readonly Hashtable controls = new Hashtable();   // path -> UPnPService
		private readonly Hashtable events = new Hashtable();     // path -> UPnPService
		private readonly ArrayList services = new ArrayList();
		private readonly ArrayList subscribers = new ArrayList(); // object[]{sid, callback, service, seq}
		private readonly BlockingCollection<object[]> notifications = new BlockingCollection<object[]>();

		/// <summary>
		/// Serves the description file and the SCPD files its services name (paths relative to the
		/// description's folder) on http://127.0.0.1:port/ (port 0: a free port).
		/// </summary>
		public StandInDevice(string descriptionFile, int port)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Uri root = new Uri("http://127.0.0.1:" + port + "/");
			Uri fileUri = new Uri(Path.GetFullPath(descriptionFile));
			DescriptionURL = new Uri(root, Path.GetFileName(descriptionFile)).ToString();
			files[new Uri(DescriptionURL).AbsolutePath] = File.ReadAllText(descriptionFile);
			Collect(UPnPDevice.FromDescriptionURL(descriptionFile));
			foreach (UPnPService s in services)
			{
				files[new Uri(root, s.SCPDURL).AbsolutePath] = File.ReadAllText(new Uri(fileUri, s.SCPDURL.TrimStart('/')).LocalPath);
				controls[new Uri(root, s.ControlURL).AbsolutePath] = s;
				if (!string.IsNullOrEmpty(s.EventURL)) events[new Uri(root, s.EventURL).AbsolutePath] = s;
			}
			listener.Prefixes.Add(root.ToString());
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
			new Thread(Notify) { IsBackground = true }.Start();
		}

		private void Collect(UPnPDevice d)
		{
			services.AddRange(d.Services);
			foreach (UPnPDevice e in d.EmbeddedDevices) Collect(e);
		}

		/// <summary>The current value of a state variable (of any service), as UPnP text.</summary>
		public string GetValue(string variable)
		{
			lock (services)
				foreach (UPnPService s in services)
					if (s.GetStateVariableObject(variable) != null) return UPnPService.ToText(s.GetStateVariable(variable));
			return null;
		}

		public void Dispose()
		{
			listener.Close();
			notifications.CompleteAdding();
		}

		private void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext c;
				try { c = listener.GetContext(); }
				catch (Exception) { return; }
				try { Answer(c); }
				catch (Exception e) { Console.WriteLine(e.Message); c.Response.StatusCode = 500; }
				try { c.Response.Close(); } catch (Exception) { }
			}
		}

		private void Answer(HttpListenerContext c)
		{
			string path = c.Request.Url.AbsolutePath;
			string method = c.Request.HttpMethod;
			HttpListenerResponse r = c.Response;
			if (method == "GET" && files.Contains(path))
				Write(r, 200, (string)files[path]);
			else if (method == "POST" && controls.Contains(path))
				Invoke((UPnPService)controls[path], c);
			else if (method == "SUBSCRIBE" && events.Contains(path))
			{
				UPnPService s = (UPnPService)events[path];
				string sid = c.Request.Headers["SID"], callback = c.Request.Headers["CALLBACK"];
				lock (subscribers)
				{
					if (sid != null) { r.StatusCode = Find(sid) == null ? 412 : 200; }
					else if (callback == null || !Uri.IsWellFormedUriString(callback.Trim('<', '>'), UriKind.Absolute) || !new Uri(callback.Trim('<', '>')).IsLoopback)
						r.StatusCode = 412;
					else
					{
						sid = "uuid:" + Guid.NewGuid();
						object[] sub = new object[] { sid, callback.Trim('<', '>'), s, 0 };
						subscribers.Add(sub);
						r.StatusCode = 200;
						ArrayList evented = new ArrayList();
						foreach (UPnPStateVariable v in s.GetStateVariables()) if (v.SendEvent) evented.Add(v);
						Event(s, (UPnPStateVariable[])evented.ToArray(typeof(UPnPStateVariable)), sub);
					}
				}
				if (r.StatusCode == 200)
				{
					r.AddHeader("SID", sid);
					// The requested TIMEOUT is only echoed back: a subscription stays until
					// UNSUBSCRIBE, and renewing with a SID changes nothing. A UPnP device drops a
					// subscription that is not renewed before its timeout runs out.
					r.AddHeader("TIMEOUT", c.Request.Headers["TIMEOUT"] ?? "Second-1800");
				}
			}
			else if (method == "UNSUBSCRIBE" && events.Contains(path))
				lock (subscribers)
				{
					object[] sub = Find(c.Request.Headers["SID"]);
					subscribers.Remove(sub);
					r.StatusCode = sub == null ? 412 : 200;
				}
			else
				r.StatusCode = 404;
		}

		private object[] Find(string sid)
		{
			foreach (object[] sub in subscribers) if ((string)sub[0] == sid) return sub;
			return null;
		}

		/// <summary>
		/// An in argument sets its related state variable; an out argument returns its related state
		/// variable's value. Unknown action: fault 401; missing argument: 402; bad value: 600.
		/// </summary>
		private void Invoke(UPnPService s, HttpListenerContext c)
		{
			XmlDocument request = new XmlDocument();
			request.Load(c.Request.InputStream);
			XmlNode call = null;
			foreach (XmlNode n in request.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].ChildNodes)
				if (n.NodeType == XmlNodeType.Element) { call = n; break; }
			UPnPAction action = call == null ? null : s.GetAction(call.LocalName);
			if (action == null) { Fault(c.Response, 401, "Invalid Action"); return; }

			Hashtable values = new Hashtable();
			StringBuilder log = new StringBuilder(s.ServiceID + " " + action.Name);
			foreach (UPnPArgument def in action.Arguments)
			{
				if (def.Direction != "in") continue;
				string text = null;
				foreach (XmlNode n in call.ChildNodes) if (n.LocalName == def.Name) text = n.InnerText;
				if (text == null) { Fault(c.Response, 402, "Invalid Args"); return; }
				UPnPStateVariable v = def.RelatedStateVar;
				try { values[v] = UPnPService.CreateObjectInstance(v.GetNetType(), text); }
				catch (Exception) { Fault(c.Response, 600, "Argument Value Invalid"); return; }
				if (v.AllowedStringValues != null && Array.IndexOf(v.AllowedStringValues, text) < 0) { Fault(c.Response, 600, "Argument Value Invalid"); return; }
				log.Append(" " + def.Name + "=" + text);
			}
			Console.WriteLine(log);

			ArrayList changed = new ArrayList();
			StringBuilder body = new StringBuilder("<u:" + action.Name + "Response xmlns:u=\"" + s.ServiceURN + "\">");
			lock (services)
			{
				foreach (DictionaryEntry e in values)
				{
					UPnPStateVariable v = (UPnPStateVariable)e.Key;
					v.Value = e.Value;
					if (v.SendEvent) changed.Add(v);
				}
				foreach (UPnPArgument def in action.Arguments)
					if (def.Direction == "out")
						body.Append("<" + def.Name + ">" + System.Security.SecurityElement.Escape(UPnPService.ToText(def.RelatedStateVar.Value)) + "</" + def.Name + ">");
			}
			body.Append("</u:" + action.Name + "Response>");
			Write(c.Response, 200, Envelope(body.ToString()));
			if (changed.Count > 0) Event(s, (UPnPStateVariable[])changed.ToArray(typeof(UPnPStateVariable)), null);
		}

		private static string Envelope(string body)
		{
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\" s:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\"><s:Body>"
				+ body + "</s:Body></s:Envelope>\r\n";
		}

		private static void Fault(HttpListenerResponse r, int code, string description)
		{
			Console.WriteLine("Fault " + code + " " + description);
			Write(r, 500, Envelope("<s:Fault><faultcode>s:Client</faultcode><faultstring>UPnPError</faultstring><detail><UPnPError xmlns=\"urn:schemas-upnp-org:control-1-0\"><errorCode>"
				+ code + "</errorCode><errorDescription>" + description + "</errorDescription></UPnPError></detail></s:Fault>"));
		}

		private static void Write(HttpListenerResponse r, int status, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			r.StatusCode = status;
			r.ContentType = "text/xml; charset=\"utf-8\"";
			r.ContentLength64 = bytes.Length;
			r.OutputStream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>Queues a property set with the variables' values for one subscriber, or all of the service's.</summary>
		private void Event(UPnPService s, UPnPStateVariable[] variables, object[] only)
		{
			StringBuilder set = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<e:propertyset xmlns:e=\"urn:schemas-upnp-org:event-1-0\">");
			foreach (UPnPStateVariable v in variables)
				set.Append("<e:property><" + v.Name + ">" + System.Security.SecurityElement.Escape(UPnPService.ToText(v.Value)) + "</" + v.Name + "></e:property>");
			set.Append("</e:propertyset>");
			lock (subscribers)
				foreach (object[] sub in subscribers)
					if (sub == only || (only == null && sub[2] == s))
					{
						notifications.Add(new object[] { sub[1], sub[0], sub[3], set.ToString() });
						sub[3] = (int)sub[3] + 1;
					}
		}

		private void Notify()
		{
			foreach (object[] n in notifications.GetConsumingEnumerable())
			{
				try
				{
					HttpWebRequest request = (HttpWebRequest)WebRequest.Create((string)n[0]);
					request.Method = "NOTIFY";
					request.Timeout = 5000;
					request.ContentType = "text/xml; charset=\"utf-8\"";
					request.Headers.Add("NT", "upnp:event");
					request.Headers.Add("NTS", "upnp:propchange");
					request.Headers.Add("SID", (string)n[1]);
					request.Headers.Add("SEQ", n[2].ToString());
					byte[] bytes = Encoding.UTF8.GetBytes((string)n[3]);
					using (Stream st = request.GetRequestStream()) st.Write(bytes, 0, bytes.Length);
					request.GetResponse().Close();
				}
				catch (WebException e) { Console.WriteLine("Event to " + n[0] + " failed: " + e.Message); }
			}
		}

		/// <summary>Command line: UPnPDevice.exe description.xml [port]</summary>
		public static void Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.WriteLine("Usage: UPnPDevice.exe <device description file> [port]");
				Environment.Exit(1);
			}
			StandInDevice device = new StandInDevice(args[0], args.Length > 1 ? int.Parse(args[1]) : 0);
			Console.WriteLine("Description URL: " + device.DescriptionURL);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
