// Example of 010's RemoteInput control point: takes a device description URL (e.g. the stand-in
// UPnP device's), creates the control point on the device's RemoteInput service, sends a key press
// and a mouse move and prints what GetInputSetup returns.
using System;
using Intel.UPNP;
using Intel.UPNP.RUI;

namespace RemoteInputExample
{
	public class RemoteInputExample
	{
		public static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.WriteLine("Usage: RemoteInputExample.exe <device description URL>");
				return 1;
			}
			UPnPDevice device = UPnPDevice.FromDescriptionURL(args[0]);
			foreach (UPnPService service in device.Services)
			{
				if (!service.ServiceURN.StartsWith(RemoteUPnPInputControlPoint.SERVICE_NAME)) continue;
				RemoteUPnPInputControlPoint cp = new RemoteUPnPInputControlPoint(service);
				cp.Sync_InputKeyPress(65);
				Console.WriteLine("InputKeyPress(65) sent");
				cp.Sync_InputMouseMove(100, 50);
				Console.WriteLine("InputMouseMove(100, 50) sent");
				string setup;
				cp.Sync_GetInputSetup(out setup);
				Console.WriteLine("GetInputSetup: " + setup);
				cp.Dispose();
				return 0;
			}
			Console.WriteLine("Error: " + device.FriendlyName + " (" + args[0] + ") has no " + RemoteUPnPInputControlPoint.SERVICE_NAME + " service");
			return 1;
		}
	}
}
