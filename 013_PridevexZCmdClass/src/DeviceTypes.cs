namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// Enumeration casting is used to display specific device types as string. 
    /// This function evaluates the provided generic and specific deivce types and returns respective string.
    /// </summary>
    public class DeviceTypes
    {
        public DeviceTypes()
        {
        }
        /**
            * Returns a specific device type as a string 
            *
            * based field on generic device type
            *
            * @param generic generic device type
            * @param specific specific device type
            * @return returns specific device type as a string based generic device field
            */
        public static string GetSpecificDeviceTypeString(byte generic,
                       byte specific)
        {
            // The generic byte chooses which enum is used to name the specific byte.
            switch ((GenericType)generic)
            {
                case GenericType.GENERIC_TYPE_DISPLAY:
                    // Casting a byte that has no named member of the enum does not throw: ToString
                    // returns the number as decimal text, so unknown specific types come back as
                    // digits rather than a name.
                    return ((Display)specific).ToString();
                case GenericType.GENERIC_TYPE_SWITCH_BINARY:
                    return ((SwitchBinary)specific).ToString();
                case GenericType.GENERIC_TYPE_NON_INTEROPERABLE:
                    return ((NonInteroperable)specific).ToString();
                case GenericType.GENERIC_TYPE_GARAGE_DOOR:
                    return ((GarageDoor)specific).ToString();
                case GenericType.GENERIC_TYPE_SWITCH_MULTILEVEL:
                    return ((SwitchMultilevel)specific).ToString();
                case GenericType.GENERIC_TYPE_REPEATER_SLAVE:
                    return ((RepeaterSlave)specific).ToString();
                case GenericType.GENERIC_TYPE_GENERIC_CONTROLLER:
                    return ((GenericController)specific).ToString();
                case GenericType.GENERIC_TYPE_SWITCH_REMOTE:
                    return ((SwitchRemote)specific).ToString();
                case GenericType.GENERIC_TYPE_SEMI_INTEROPERABLE:
                    return ((SemiInteroperable)specific).ToString();
                case GenericType.GENERIC_TYPE_THERMOSTAT:
                    return ((Thermostat)specific).ToString();
                case GenericType.GENERIC_TYPE_STATIC_CONTROLLER:
                    return ((StaticController)specific).ToString();
                case GenericType.GENERIC_TYPE_SWITCH_TOGGLE:
                    return ((SwitchToggle)specific).ToString();
                case GenericType.GENERIC_TYPE_SENSOR_BINARY:
                    return ((SensorBinary)specific).ToString();
                case GenericType.GENERIC_TYPE_WINDOW_COVERING:
                    return ((WindowCovering)specific).ToString();
                case GenericType.GENERIC_TYPE_SENSOR_MULTILEVEL:
                    return ((SensorMultilevel)specific).ToString();
                case GenericType.GENERIC_TYPE_WATER_CONTROL:
                    return ((WaterControl)specific).ToString();
                case GenericType.GENERIC_TYPE_ENTRY_CONTROL:
                    return ((EntryControl)specific).ToString();
                case GenericType.GENERIC_TYPE_METER_PULSE:
                    return ((MeterPulse)specific).ToString();
                case GenericType.GENERIC_TYPE_AV_CONTROL_POINT:
                    return ((AVControlPoint)specific).ToString();
                // A generic byte that is not listed here returns this fixed text whatever the
                // specific byte is.
                default:
                    return "SPECIFIC_TYPE_UNKNOWN";
            }
        }
        
    };
}
