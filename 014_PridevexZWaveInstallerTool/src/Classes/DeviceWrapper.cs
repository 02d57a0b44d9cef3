/*
 * Pairs a plug-and-play port entry with the installer controller found on it, so the pair can be
 * held and shown as one item.
 */
using System;
using Pridevex.ZWave.Devices;
using Pridevex.Framework;

namespace Pridevex.ZWave.InstallerTool.Classes
{
    public class DeviceWrapper
    {
        private IInstallerController mDevice;
        private Win32PnPEntityClass mPortInfo;

        public DeviceWrapper(Win32PnPEntityClass portInfo, IInstallerController device)
        {
            mDevice = device;
            mPortInfo = portInfo;
        }

        public IInstallerController Device
        {
            get { return mDevice; }
            set { mDevice = value; }
        }

        public Win32PnPEntityClass PortInfo
        {
            get { return mPortInfo; }
            set { mPortInfo = value; }
        }

        /// <summary>
        /// Gives the port caption and a colon, then a space and the device's library version only
        /// when Device is set; with Device null the text ends at the colon. PortInfo must not be
        /// null.
        /// </summary>
        public override string  ToString()
        {
            return string.Format("{0}:{1}{2}",
                PortInfo.Caption,
                Device == null ? "" : " ",
                Device == null ? "" : Device.Version.Library.ToString());
        }
    }
}
