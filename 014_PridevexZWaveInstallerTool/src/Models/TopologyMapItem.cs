using System.Drawing;
using System.Text;
using Pridevex.ZWave.Application;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.InstallerTool.Properties;

namespace Pridevex.ZWave.InstallerTool.Models
{
    /// <summary>
    /// One device of the topology map with its routing table (a bit per node id, bit 0 of the
    /// first byte standing for node 1).
    /// </summary>
    public class TopologyMapItem
    {
        private IDeviceInfo mDevice;
        private byte[] mDeviceRoutingInfo;
        private XmlDataManager mXmlDataManager;

        public TopologyMapItem(IDeviceInfo device, byte[] deviceRoutingInfo, XmlDataManager xmlDataManager)
        {
            mDevice = device;
            mDeviceRoutingInfo = deviceRoutingInfo;
            mXmlDataManager = xmlDataManager;
        }

        public IDeviceInfo Device
        {
            get { return mDevice; }
        }

        public byte[] DeviceRoutingInfo
        {
            get { return mDeviceRoutingInfo; }
        }

        /// <summary>
        /// The node colour setting of the device's generic type: GENERIC_TYPE_SWITCH_BINARY reads
        /// GenericTypeSwitchBinary_NodeColor. A type with no setting gives Unknown_NodeColor, no
        /// device NoNode_NodeColor.
        /// </summary>
        public Color GetColorByDeviceType()
        {
            if (mDevice == null)
            {
                return Settings.Default.NoNode_NodeColor;
            }
            GenericDevice genericDevice = mXmlDataManager == null ? null : mXmlDataManager.FindGenericDevice(mDevice.Generic);
            if (genericDevice != null && genericDevice.Name != null)
            {
                StringBuilder settingName = new StringBuilder();
                foreach (string word in genericDevice.Name.ToLowerInvariant().Split('_'))
                {
                    if (word.Length > 0)
                    {
                        settingName.Append(char.ToUpperInvariant(word[0])).Append(word.Substring(1));
                    }
                }
                settingName.Append("_NodeColor");
                foreach (System.Configuration.SettingsProperty property in Settings.Default.Properties)
                {
                    if (property.Name == settingName.ToString())
                    {
                        return (Color)Settings.Default[property.Name];
                    }
                }
            }
            return Settings.Default.Unknown_NodeColor;
        }
    }
}
