// Replacement for the UPnP stack library's service class (Intel.UPNP), which is not in the repository:
// the service description is fetched over HTTP, actions are invoked with SOAP on the control URL and
// events are received on a loopback listener after a subscription on the event URL.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace Intel.UPNP
{
	public class UPnPService
	{
		public delegate void UPnPServiceInvokeHandler(UPnPService sender, string MethodName, UPnPArgument[] Args, object ReturnValue, object Tag);
		public delegate void UPnPServiceInvokeErrorHandler(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object Tag);
		public delegate void UPnPEventSubscribeHandler(UPnPService sender, bool SubscribeOK);
		/// <summary>Raised with the outcome of each Subscribe call.</summary>
		public event UPnPEventSubscribeHandler OnSubscribe;

		/// <summary>The URLs as the device description writes them.</summary>
		public readonly string ServiceID, SCPDURL, ControlURL, EventURL;
		private readonly Uri controlUri, eventUri;
		private readonly string serviceType;
		private readonly ArrayList actions = new ArrayList();
		private readonly ArrayList variables = new ArrayList();
		private string sid;

		internal UPnPService(XmlNode node, Uri baseUrl)
		{
			Intel.Utilities.InstanceTracker.Add(this);
			serviceType = UPnPDevice.Text(node, "serviceType");
			ServiceID = UPnPDevice.Text(node, "serviceId");
			SCPDURL = UPnPDevice.Text(node, "SCPDURL");
			ControlURL = UPnPDevice.Text(node, "controlURL");
			EventURL = UPnPDevice.Text(node, "eventSubURL");
			controlUri = new Uri(baseUrl, ControlURL);
			if (!string.IsNullOrEmpty(EventURL)) eventUri = new Uri(baseUrl, EventURL);

			XmlElement scpd = UPnPDevice.Load(new Uri(baseUrl, SCPDURL)).DocumentElement;
			foreach (XmlNode v in UPnPDevice.Children(UPnPDevice.Child(scpd, "serviceStateTable"), "stateVariable"))
				variables.Add(new UPnPStateVariable(v));
			foreach (XmlNode a in UPnPDevice.Children(UPnPDevice.Child(scpd, "actionList"), "action"))
				actions.Add(new UPnPAction(this, a));
		}

		public string ServiceURN { get { return serviceType; } }

		/// <summary>The version number that ends the service type, e.g. "1".</summary>
		public string Version { get { return serviceType.Substring(serviceType.LastIndexOf(':') + 1); } }

		public IList Actions { get { return actions; } }

		public UPnPStateVariable[] GetStateVariables()
		{
			return (UPnPStateVariable[])variables.ToArray(typeof(UPnPStateVariable));
		}

		public UPnPAction GetAction(string name)
		{
			foreach (UPnPAction a in actions) if (a.Name == name) return a;
			return null;
		}

		public UPnPStateVariable GetStateVariableObject(string name)
		{
			foreach (UPnPStateVariable v in variables) if (v.Name == name) return v;
			return null;
		}

		/// <summary>The variable's last known value: its default, or the last evented one.</summary>
		public object GetStateVariable(string name)
		{
			UPnPStateVariable v = GetStateVariableObject(name);
			return v == null ? null : v.Value;
		}

		/// <summary>
		/// Sends the in arguments of the action (matched by name) and fills the out arguments'
		/// DataValue from the response. Returns the return value, or null when there is none.
		/// </summary>
		public object InvokeSync(string MethodName, UPnPArgument[] Args)
		{
			UPnPAction action = GetAction(MethodName);
			if (action == null) throw new UPnPInvokeException(MethodName, 401, "Invalid Action");

			StringBuilder body = new StringBuilder();
			body.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\" s:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\"><s:Body>");
			body.Append("<u:" + MethodName + " xmlns:u=\"" + serviceType + "\">");
			foreach (UPnPArgument def in action.Arguments)
			{
				if (def.Direction != "in") continue;
				UPnPArgument given = Find(Args, def.Name);
				string value = given == null ? "" : System.Security.SecurityElement.Escape(ToText(given.DataValue));
				body.Append("<" + def.Name + ">" + value + "</" + def.Name + ">");
			}
			body.Append("</u:" + MethodName + "></s:Body></s:Envelope>\r\n");

			XmlDocument response;
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(controlUri);
				request.Method = "POST";
				request.Timeout = 10000;
				request.ContentType = "text/xml; charset=\"utf-8\"";
				request.Headers.Add("SOAPACTION", "\"" + serviceType + "#" + MethodName + "\"");
				byte[] bytes = Encoding.UTF8.GetBytes(body.ToString());
				using (Stream s = request.GetRequestStream()) s.Write(bytes, 0, bytes.Length);
				response = UPnPDevice.ReadXml(request.GetResponse());
			}
			catch (WebException e)
			{
				XmlDocument fault = null;
				try { if (e.Response != null) fault = UPnPDevice.ReadXml(e.Response); } catch (XmlException) { }
				XmlNode error = fault == null ? null : fault.GetElementsByTagName("UPnPError", "urn:schemas-upnp-org:control-1-0")[0];
				if (error == null) throw new UPnPInvokeException(MethodName, 0, e.Message);
				int code;
				int.TryParse(UPnPDevice.Text(error, "errorCode"), out code);
				throw new UPnPInvokeException(MethodName, code, UPnPDevice.Text(error, "errorDescription"));
			}

			XmlNode result = UPnPDevice.Child(UPnPDevice.Child(response.DocumentElement, "Body"), MethodName + "Response");
			object returnValue = null;
			foreach (UPnPArgument def in action.Arguments)
			{
				if (def.Direction != "out") continue;
				UPnPStateVariable related = def.RelatedStateVar;
				object value = CreateObjectInstance(related == null ? typeof(string) : related.GetNetType(), UPnPDevice.Text(result, def.Name));
				UPnPArgument given = Find(Args, def.Name);
				if (given != null) given.DataValue = value;
				if (def.IsReturnValue) returnValue = value;
			}
			return returnValue;
		}

		/// <summary>Invokes on a pool thread and reports to one of the two handlers.</summary>
		public void InvokeAsync(string MethodName, UPnPArgument[] InVarArr, object Tag, UPnPServiceInvokeHandler InvokeCallback, UPnPServiceInvokeErrorHandler ErrorCallback)
		{
			ThreadPool.QueueUserWorkItem(delegate
			{
				object returnValue;
				try { returnValue = InvokeSync(MethodName, InVarArr); }
				catch (UPnPInvokeException e)
				{
					if (ErrorCallback != null) ErrorCallback(this, MethodName, InVarArr, e, Tag);
					return;
				}
				if (InvokeCallback != null) InvokeCallback(this, MethodName, InVarArr, returnValue, Tag);
			});
		}

		/// <summary>
		/// Subscribes to the service's events on a pool thread, with a callback on this process's
		/// loopback event listener; the outcome goes to the callback and to OnSubscribe.
		/// </summary>
		public void Subscribe(int Timeout, UPnPEventSubscribeHandler CB)
		{
			ThreadPool.QueueUserWorkItem(delegate
			{
				bool ok = false;
				try
				{
					HttpWebRequest request = (HttpWebRequest)WebRequest.Create(eventUri);
					request.Method = "SUBSCRIBE";
					request.Timeout = 10000;
					request.Headers.Add("CALLBACK", "<" + EventListener.Register(this) + ">");
					request.Headers.Add("NT", "upnp:event");
					request.Headers.Add("TIMEOUT", Timeout > 0 ? "Second-" + Timeout : "Second-infinite");
					using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
					{
						sid = response.Headers["SID"];
						ok = response.StatusCode == HttpStatusCode.OK && sid != null;
					}
				}
				catch (WebException) { }
				catch (UriFormatException) { }
				catch (ArgumentNullException) { }
				if (CB != null) CB(this, ok);
				UPnPEventSubscribeHandler handlers = OnSubscribe;
				if (handlers != null) handlers(this, ok);
			});
		}

		/// <summary>Takes the new values of an event notification (a UPnP property set).</summary>
		internal void HandleEvent(XmlDocument propertySet)
		{
			foreach (XmlNode property in UPnPDevice.Children(propertySet.DocumentElement, "property"))
				foreach (XmlNode v in property.ChildNodes)
				{
					if (v.NodeType != XmlNodeType.Element) continue;
					UPnPStateVariable variable = GetStateVariableObject(v.LocalName);
					if (variable != null) variable.Value = CreateObjectInstance(variable.GetNetType(), v.InnerText);
				}
		}

		/// <summary>
		/// Converts UPnP text to an object of the given type; null text gives the type's empty value.
		/// </summary>
		public static object CreateObjectInstance(Type ObjectType, string data)
		{
			if (data == null)
			{
				if (ObjectType == typeof(string)) return "";
				return ObjectType.IsValueType ? Activator.CreateInstance(ObjectType) : null;
			}
			if (ObjectType == typeof(bool))
			{
				switch (data.Trim().ToLower())
				{
					case "1": case "true": case "yes": return true;
					case "0": case "false": case "no": return false;
				}
				throw new FormatException("Not a boolean: " + data);
			}
			if (ObjectType == typeof(byte[])) return Convert.FromBase64String(data);
			if (ObjectType == typeof(Uri)) return new Uri(data);
			if (ObjectType == typeof(DateTime)) return DateTime.Parse(data, CultureInfo.InvariantCulture);
			return Convert.ChangeType(data, ObjectType, CultureInfo.InvariantCulture);
		}

		/// <summary>Writes a value the way UPnP text carries it.</summary>
		public static string ToText(object value)
		{
			if (value == null) return "";
			if (value is bool) return (bool)value ? "1" : "0";
			if (value is byte[]) return Convert.ToBase64String((byte[])value);
			if (value is DateTime) return ((DateTime)value).ToString("s", CultureInfo.InvariantCulture);
			if (value is IFormattable) return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
			return value.ToString();
		}

		private static UPnPArgument Find(UPnPArgument[] args, string name)
		{
			if (args != null) foreach (UPnPArgument a in args) if (a != null && a.Name == name) return a;
			return null;
		}
	}
}
