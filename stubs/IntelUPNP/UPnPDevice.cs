// Replacement for the UPnP stack library's device class (Intel.UPNP), which is not in the repository:
// a device and its services are built from a device description fetched from its URL. No discovery.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Xml;

namespace Intel.UPNP
{
	public class UPnPDevice
	{
		public string FriendlyName;
		public UPnPDevice[] EmbeddedDevices = new UPnPDevice[0];
		public UPnPService[] Services = new UPnPService[0];
		private string deviceType;

		public string DeviceURN { get { return deviceType; } }

		/// <summary>
		/// Fetches the device description (http:, file: or a plain file path) and the description
		/// of each of its services, and builds the root device with its embedded devices.
		/// </summary>
		public static UPnPDevice FromDescriptionURL(string url)
		{
			Uri location = url.Contains("://") ? new Uri(url) : new Uri(Path.GetFullPath(url));
			XmlElement root = Load(location).DocumentElement;
			string urlBase = Text(root, "URLBase");
			if (urlBase != null) location = new Uri(urlBase);
			return new UPnPDevice(Child(root, "device"), location);
		}

		private UPnPDevice(XmlNode node, Uri baseUrl)
		{
			Intel.Utilities.InstanceTracker.Add(this);
			deviceType = Text(node, "deviceType");
			FriendlyName = Text(node, "friendlyName");
			ArrayList list = new ArrayList();
			foreach (XmlNode s in Children(Child(node, "serviceList"), "service"))
				list.Add(new UPnPService(s, baseUrl));
			Services = (UPnPService[])list.ToArray(typeof(UPnPService));
			list.Clear();
			foreach (XmlNode d in Children(Child(node, "deviceList"), "device"))
				list.Add(new UPnPDevice(d, baseUrl));
			EmbeddedDevices = (UPnPDevice[])list.ToArray(typeof(UPnPDevice));
		}

		internal static XmlDocument Load(Uri location)
		{
			WebRequest request = WebRequest.Create(location);
			request.Timeout = 10000;
			return ReadXml(request.GetResponse());
		}

		internal static XmlDocument ReadXml(WebResponse response)
		{
			using (response)
			using (Stream s = response.GetResponseStream())
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(s);
				return doc;
			}
		}

		internal static XmlNode Child(XmlNode node, string name)
		{
			if (node != null)
				foreach (XmlNode c in node.ChildNodes)
					if (c.NodeType == XmlNodeType.Element && c.LocalName == name) return c;
			return null;
		}

		internal static ArrayList Children(XmlNode node, string name)
		{
			ArrayList list = new ArrayList();
			if (node != null)
				foreach (XmlNode c in node.ChildNodes)
					if (c.NodeType == XmlNodeType.Element && c.LocalName == name) list.Add(c);
			return list;
		}

		internal static string Text(XmlNode node, string name)
		{
			XmlNode c = Child(node, name);
			return c == null ? null : c.InnerText.Trim();
		}
	}
}
