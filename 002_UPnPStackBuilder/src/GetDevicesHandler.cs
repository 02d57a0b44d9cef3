/*
 * Defines a parameterless callback type that returns an array of UPnP devices.
 */
using Intel.UPNP;

namespace UPnPStackBuilder
{
	public delegate UPnPDevice[] GetDevicesHandler();
}
