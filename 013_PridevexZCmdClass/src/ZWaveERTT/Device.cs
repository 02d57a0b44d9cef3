using System;
using System.Text;
using Pridevex.ZCmdClass;
using System.Globalization;

namespace ZWaveERTT
{
     /// <summary>
    /// This class contains a lot of useful functions for working with devices.
    /// </summary>
    public class Device
    { 
        /// <summary>
        /// Check if the DeviceType is one of the device types that will give accepted DUT nodes.
        /// </summary>
        /// <param name="nodeType"></param>
        /// <returns></returns>
       public bool IsAcceptedNodeType(GenericType nodeType)
	    {
		    bool result = false;
            switch (nodeType)
            {
                // This is the set of generic types accepted as test targets. Controllers and
                // thermostats are left out of it. Sensor and switch types are included, so
                // whatever IsAcceptedSensorType or IsAcceptedSwitchType accepts is also accepted
                // here.
                case GenericType.GENERIC_TYPE_REPEATER_SLAVE:
                case GenericType.GENERIC_TYPE_SWITCH_BINARY:
                case GenericType.GENERIC_TYPE_SWITCH_MULTILEVEL:
                case GenericType.GENERIC_TYPE_SENSOR_BINARY:
                case GenericType.GENERIC_TYPE_SENSOR_MULTILEVEL:
                case GenericType.GENERIC_TYPE_METER_PULSE:
                case GenericType.GENERIC_TYPE_ENTRY_CONTROL:
                case GenericType.GENERIC_TYPE_NON_INTEROPERABLE:
                case GenericType.GENERIC_TYPE_SEMI_INTEROPERABLE:
                case GenericType.GENERIC_TYPE_SWITCH_REMOTE:
                case GenericType.GENERIC_TYPE_SWITCH_TOGGLE:
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }
		    return result;
	    }

        /// <summary>
        /// Check if the device type is one of the supported controller types.
        /// </summary>
        /// <param name="nodeType">Generic node type</param>
        /// <returns>True if node type is controller.</returns>
        public bool IsAcceptedControllerType(GenericType nodeType)
        {
            bool result = false;
            switch (nodeType)
            {
                case GenericType.GENERIC_TYPE_STATIC_CONTROLLER:
                case GenericType.GENERIC_TYPE_GENERIC_CONTROLLER:
                // Repeater slave also appears in IsAcceptedNodeType, so a node of this type passes
                // both the node test and the controller test.
                case GenericType.GENERIC_TYPE_REPEATER_SLAVE:
                case GenericType.GENERIC_TYPE_THERMOSTAT:
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Check if the generic type is one of the supported Sensor types.
        /// </summary>
        /// <param name="nodeType">Generic node type</param>
        /// <returns>True if genric node type is sensor.</returns>
        public bool IsAcceptedSensorType(GenericType nodeType)
        {
            bool result = false;
            switch (nodeType)
            {
                // This list must stay a subset of IsAcceptedNodeType, or a sensor would be
                // reported that can never be a target.
                case GenericType.GENERIC_TYPE_SENSOR_BINARY:
                case GenericType.GENERIC_TYPE_SENSOR_MULTILEVEL:
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Check of the generic type is one of the supported switch types.
        /// </summary>
        /// <param name="nodeType">Generic node type</param>
        /// <returns>True if the generic node type is switch</returns>
        public bool IsAcceptedSwitchType(GenericType nodeType)
        {
            bool result = false;
            switch (nodeType)
            {
                // This list must stay a subset of IsAcceptedNodeType, and only the binary and
                // multilevel switch types count here. Remote and toggle switches are accepted as
                // targets but are not treated as switches.
                case GenericType.GENERIC_TYPE_SWITCH_BINARY:
                case GenericType.GENERIC_TYPE_SWITCH_MULTILEVEL:
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// writes the string for the basic device class
        /// </summary>
        /// <param name="basic">basic device type</param>
        /// <returns>string representing DeviceClass described by the passed
        /// descriptor</returns>
        public string WriteBasicDeviceClass(byte basic)
        {
            // The byte is cast straight to DeviceClass, so any value from 0 to 255 is accepted,
            // and names exist only for 1 to 4.
            switch ((DeviceClass)basic)
            {
                case DeviceClass.BASIC_TYPE_CONTROLLER:
                    return "Controller";
                case DeviceClass.BASIC_TYPE_STATIC_CONTROLLER:
                    return "Static Controller";
                case DeviceClass.BASIC_TYPE_SLAVE:
                    return "Slave";
                case DeviceClass.BASIC_TYPE_ROUTING_SLAVE:
                    return "Routing Slave";
                default:
                    // Values outside 1 to 4 are shown as their decimal number rather than as a
                    // name.
                    return basic.ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Converts all string tokens to Human readable strings 
        /// </summary>
        /// <param name="cmd">command.</param>
        public string ToHumanString(string cmd)
        {
            if (cmd == null) { throw new ArgumentNullException("cmd"); }
            StringBuilder txt = new StringBuilder();

            bool first = true;
            // Each underscore becomes one space and marks the next letter to be upper-cased. All
            // other letters are lower-cased. For example, "SWITCH_MULTILEVEL" becomes "Switch
            // Multilevel", "__A" becomes "  A", and an empty input gives an empty string.
            foreach (char c in cmd)
            {
                if (c == '_')
                {
                    first = true;
                    txt = txt.Append(" ");
                }
                else if (first)
                {
                    // Case is taken from the current culture, so the output can change with the
                    // machine's locale, for example the Turkish handling of 'i'.
                    txt = txt.Append(c.ToString().ToUpper(CultureInfo.CurrentCulture));
                    first = false;
                }
                else
                {
                    txt = txt.Append(c.ToString().ToLower(CultureInfo.CurrentCulture));
                }
            }
            return txt.ToString();
        }

        /// <summary>
        /// writes the string for the generic device class
        /// </summary>
        /// <param name="nodeType">generic device type</param>
        /// <returns>string representing DeviceClass described by the passed descriptor</returns>
        public string WriteGenericDeviceClass(GenericType nodeType)
        {
            // GenericType.ToString() returns the member name only for a defined value. An
            // undefined value, such as 5 cast to GenericType, gives "5", and
            // Substring("GENERIC_TYPE_".Length) then throws ArgumentOutOfRangeException.
            string nodeTypeStr = nodeType.ToString().Substring("GENERIC_TYPE_".Length);
            return ToHumanString(nodeTypeStr);
        }

        /// <summary>
        /// writes the string for the specific device class
        /// </summary>
        /// <param name="generic">Generic device type</param>
        /// <param name="specific">Specific device type</param>
        /// <returns>Return specific device type string</returns>
        public string WriteSpecificDeviceClass(byte generic, byte specific)
        {
            // The string from DeviceTypes.GetSpecificDeviceTypeString is expected to start with
            // "SPECIFIC_TYPE_" and to be at least 14 characters long, since Substring throws
            // ArgumentOutOfRangeException on anything shorter. The doubled semicolon is an empty
            // statement and has no effect.
            string specificTypeStr = DeviceTypes.GetSpecificDeviceTypeString(generic, specific).Substring("SPECIFIC_TYPE_".Length); ;
            return ToHumanString(specificTypeStr);
        }

        /// <summary>
        /// writes the string for the command class
        /// </summary>
        /// <param name="cmdClass">command class</param>
        /// <returns>A string representing the command class</returns>
        public string WriteNodeTypeParameters(byte cmdClass)
        {
            // A byte with no matching cmdClass member, such as 1, turns into the digits "1", and
            // Substring(14) then throws ArgumentOutOfRangeException. A name that is exactly
            // "COMMAND_CLASS_" would instead give an empty string.
            string cmdClassStr = ((cmdClass)cmdClass).ToString().Substring("COMMAND_CLASS_".Length);
            return ToHumanString(cmdClassStr);
        }
    }
}
