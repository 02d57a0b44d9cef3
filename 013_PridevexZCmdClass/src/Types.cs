namespace Pridevex.ZCmdClass {
    
    /// <summary>
    /// Basic Device Types.
    /// </summary>
    public enum DeviceClass {
        
        /// <summary>
        /// These values are cast directly from a raw byte in WriteBasicDeviceClass, so they must
        /// keep their numeric values.
        /// </summary>
        BASIC_TYPE_CONTROLLER = 1,
        
        BASIC_TYPE_STATIC_CONTROLLER = 2,
        
        BASIC_TYPE_SLAVE = 3,
        
        BASIC_TYPE_ROUTING_SLAVE = 4,
    }
    
    /// <summary>
    /// Generic Device Types.
    /// </summary>
    public enum GenericType {
        
        /// <summary>
        /// Members are not listed in numeric order, and lookups go by value, so order here carries
        /// no meaning. Every name must keep the "GENERIC_TYPE_" prefix, because
        /// WriteGenericDeviceClass strips it by length.
        /// </summary>
        GENERIC_TYPE_DISPLAY = 6,
        
        GENERIC_TYPE_SWITCH_BINARY = 16,
        
        /// <summary>
        /// 255 is the largest value a byte can hold, so it fits the byte range of the device-type
        /// field.
        /// </summary>
        GENERIC_TYPE_NON_INTEROPERABLE = 255,
        
        GENERIC_TYPE_GARAGE_DOOR = 7,
        
        GENERIC_TYPE_SWITCH_MULTILEVEL = 17,
        
        GENERIC_TYPE_REPEATER_SLAVE = 15,
        
        GENERIC_TYPE_GENERIC_CONTROLLER = 1,
        
        GENERIC_TYPE_SWITCH_REMOTE = 18,
        
        GENERIC_TYPE_SEMI_INTEROPERABLE = 80,
        
        GENERIC_TYPE_THERMOSTAT = 8,
        
        GENERIC_TYPE_STATIC_CONTROLLER = 2,
        
        GENERIC_TYPE_SWITCH_TOGGLE = 19,
        
        GENERIC_TYPE_SENSOR_BINARY = 32,
        
        GENERIC_TYPE_WINDOW_COVERING = 9,
        
        GENERIC_TYPE_SENSOR_MULTILEVEL = 33,
        
        GENERIC_TYPE_WATER_CONTROL = 34,
        
        GENERIC_TYPE_ENTRY_CONTROL = 64,
        
        GENERIC_TYPE_METER_PULSE = 48,
        
        GENERIC_TYPE_AV_CONTROL_POINT = 96,
    }
    
    /// <summary>
    /// Specific Device Types for Basic Repeater Slave.
    /// </summary>
    public enum RepeaterSlave {
        
        /// <summary>
        /// Each specific-type enum restarts at 0, so the same number means different things under
        /// different generic types. A specific value is therefore only meaningful together with its
        /// generic type.
        /// </summary>
        SPECIFIC_TYPE_NOT_USED = 0,
        
        SPECIFIC_TYPE_REPEATER_SLAVE = 1,
    }
    
    /// <summary>
    /// Specific Device Types for Static Controller and Controller.
    /// </summary>
    public enum StaticController {
        
        SPECIFIC_TYPE_NOT_USED = 0,
        
        SPECIFIC_TYPE_PC_CONTROLLER = 1,
        
        SPECIFIC_TYPE_SCENE_CONTROLLER = 2,
    }
    
    /// <summary>
    /// Specific Device Types for Generic Controllers.
    /// </summary>
    public enum GenericController {
        
        SPECIFIC_TYPE_NOT_USED = 0,
        
        SPECIFIC_TYPE_PORTABLE_REMOTE_CONTROLLER = 1,
        
        SPECIFIC_TYPE_PORTABLE_SCENE_CONTROLLER = 2,
    }
    
    /// <summary>
    /// Specific Device Types for Binary Sensors.
    /// </summary>
    public enum SensorBinary {
        
        SPECIFIC_TYPE_NOT_USED = 0,
        
        SPECIFIC_TYPE_ROUTING_SENSOR_BINARY = 1,
    }
    
    /// <summary>
    /// Specific Device Types for Multilevel Sensors.
    /// </summary>
    public enum SensorMultilevel {
        
        SPECIFIC_TYPE_NOT_USED = 0,
        
        SPECIFIC_TYPE_ROUTING_SENSOR_MULTILEVEL = 1,
        
        SPECIFIC_TYPE_CHIMNEY_FAN_SENSOR_MULTILEVEL = 2,
    }
    
    /// <summary>
    /// Specific Device Types for On/Off (Relay) Switches.
    /// </summary>
    public enum SwitchBinary {
        
        SPECIFIC_TYPE_NOT_USED = 0,
        
        SPECIFIC_TYPE_POWER_SWITCH_BINARY = 1,
        
        /// <summary>
        /// V2 has the value 3 and is listed before the member with value 2. Only the numeric values
        /// matter.
        /// </summary>
        SPECIFIC_TYPE_POWER_SWITCH_BINARY_V2 = 3,
        
        SPECIFIC_TYPE_SCENE_SWITCH_BINARY = 2,
    }
    
    /// <summary>
    /// Specific Device Types for Multilevel Switches.
    /// </summary>
    public enum SwitchMultilevel {
        
        SPECIFIC_TYPE_NOT_USED = 0,
        
        SPECIFIC_TYPE_POWER_SWITCH_MULTILEVEL = 1,
        
        SPECIFIC_TYPE_MOTOR_MULTIPOSITION = 3,
        
        SPECIFIC_TYPE_SCENE_SWITCH_MULTILEVEL = 2,
    }
    
    /// <summary>
    /// Specific Device Types for Switch Remote.
    /// </summary>
    public enum SwitchRemote {
        
        SPECIFIC_TYPE_NOT_USED = 0,
        
        SPECIFIC_TYPE_SWITCH_REMOTE_TOGGLE_MULTILEVEL = 4,
        
        SPECIFIC_TYPE_SWITCH_REMOTE_BINARY = 1,
        
        SPECIFIC_TYPE_SWITCH_REMOTE_TOGGLE_BINARY = 3,
        
        SPECIFIC_TYPE_SWITCH_REMOTE_MULTILEVEL = 2,
    }
    
    /// <summary>
    /// Specific Device Types for Switch Toggle.
    /// </summary>
    public enum SwitchToggle {
        
        SPECIFIC_TYPE_NOT_USED = 0,
        
        SPECIFIC_TYPE_SWITCH_TOGGLE_BINARY = 1,
        
        SPECIFIC_TYPE_SWITCH_TOGGLE_MULTILEVEL = 2,
    }
    
    /// <summary>
    /// Specific Device Types for Thermostat types.
    /// </summary>
    public enum Thermostat {
        
        SPECIFIC_TYPE_NOT_USED = 0,
        
        SPECIFIC_TYPE_THERMOSTAT_HEATING = 1,
        
        SPECIFIC_TYPE_THERMOSTAT_GENERAL = 2,
    }
    
    /// <summary>
    /// Specific Device Types for Non Interoperable types.
    /// </summary>
    public enum NonInteroperable {
        
        SPECIFIC_TYPE_NOT_USED = 0,
    }
    
    /// <summary>
    /// Specific Device Types for Semi Interoperable types.
    /// </summary>
    public enum SemiInteroperable {
        
        SPECIFIC_TYPE_NOT_USED = 0,
        
        SPECIFIC_TYPE_ENERGY_PRODUCTION = 1,
    }
    
    /// <summary>
    /// Specific Device Types for Water Control types.
    /// </summary>
    public enum WaterControl {
        
        SPECIFIC_TYPE_NOT_USED = 0,
        
        SPECIFIC_TYPE_POWER_SHOWER = 1,
    }
    
    /// <summary>
    /// Specific Device Types for Display types.
    /// </summary>
    public enum Display {
        
        SPECIFIC_TYPE_NOT_USED = 0,
        
        SPECIFIC_TYPE_SIMPLE_DISPLAY = 1,
    }
    
    /// <summary>
    /// Specific Device Types for Garage Door types.
    /// </summary>
    public enum GarageDoor {
        
        SPECIFIC_TYPE_NOT_USED = 0,
        
        SPECIFIC_TYPE_SIMPLE_GARAGE_DOOR = 1,
    }
    
    /// <summary>
    /// Specific Device Types for Window Covering types.
    /// </summary>
    public enum WindowCovering {
        
        SPECIFIC_TYPE_NOT_USED = 0,
        
        SPECIFIC_TYPE_SIMPLE_WINDOW_COVERING = 1,
    }
    
    /// <summary>
    /// Specific Device Types for Meter Pulse types.
    /// </summary>
    public enum MeterPulse {
        
        SPECIFIC_TYPE_NOT_USED = 0,
    }
    
    /// <summary>
    /// Specific Device Types for Entry Control types.
    /// </summary>
    public enum EntryControl {
        
        SPECIFIC_TYPE_NOT_USED = 0,
        
        SPECIFIC_TYPE_DOOR_LOCK = 1,
    }
    
    /// <summary>
    /// Specific Device Types for Audio Video Control point types.
    /// </summary>
    public enum AVControlPoint {
        
        /// <summary>
        /// This enum has no member with value 0, unlike the others.
        /// </summary>
        SPECIFIC_TYPE_UPNP_NETWORKED = 3,
    }
    
    /// <summary>
    /// Z-Wave Command Classes
    /// </summary>
    public enum cmdClass {
        
        /// <summary>
        /// Every name must keep the "COMMAND_CLASS_" prefix, because WriteNodeTypeParameters
        /// removes it by length. All values must fit in a byte, since the lookup casts from a byte.
        /// </summary>
        COMMAND_CLASS_SENSOR_BINARY = 48,
        
        COMMAND_CLASS_NON_INTEROPERABLE = 240,
        
        COMMAND_CLASS_METER_PULSE = 53,
        
        COMMAND_CLASS_BATTERY = 128,
        
        COMMAND_CLASS_VERSION = 134,
        
        COMMAND_CLASS_THERMOSTAT_OPERATING_STATE = 66,
        
        COMMAND_CLASS_GEOGRAPHICAL_LOCATION = 140,
        
        COMMAND_CLASS_BASIC = 32,
        
        COMMAND_CLASS_SCREEN_ATTRIBUTES = 147,
        
        COMMAND_CLASS_CONFIGURATION = 112,
        
        COMMAND_CLASS_SWITCH_BINARY = 37,
        
        COMMAND_CLASS_SCENE_ACTIVATION = 43,
        
        COMMAND_CLASS_PROPRIETARY = 136,
        
        COMMAND_CLASS_NODE_NAMING = 119,
        
        COMMAND_CLASS_NETWORK_STAT = 131,
        
        COMMAND_CLASS_MULTI_INSTANCE = 96,
        
        COMMAND_CLASS_THERMOSTAT_FAN_MODE = 68,
        
        COMMAND_CLASS_APPLICATION_STATUS = 34,
        
        COMMAND_CLASS_AV_CONTENT_DIRECTORY_MD = 149,
        
        COMMAND_CLASS_MANUFACTURER_SPECIFIC = 114,
        
        COMMAND_CLASS_BASIC_WINDOW_COVERING = 80,
        
        COMMAND_CLASS_SCENE_CONTROLLER_CONF = 45,
        
        COMMAND_CLASS_MTP_WINDOW_COVERING = 81,
        
        COMMAND_CLASS_ASSOCIATION = 133,
        
        COMMAND_CLASS_TIME_PARAMETERS = 139,
        
        COMMAND_CLASS_SWITCH_TOGGLE_MULTILEVEL = 41,
        
        COMMAND_CLASS_THERMOSTAT_MODE = 64,
        
        COMMAND_CLASS_SCREEN_MD = 146,
        
        COMMAND_CLASS_KICK = 121,
        
        COMMAND_CLASS_MANUFACTURER_PROPRIETARY = 145,
        
        COMMAND_CLASS_AV_RENDERER_STATUS = 151,
        
        COMMAND_CLASS_CHIMNEY_FAN = 42,
        
        COMMAND_CLASS_SENSOR_MULTILEVEL = 49,
        
        /// <summary>
        /// A byte of 239 is shown as "Mark", like any other command class.
        /// </summary>
        COMMAND_CLASS_MARK = 239,
        
        COMMAND_CLASS_HAIL = 130,
        
        COMMAND_CLASS_SIMPLE_AV_CONTROL = 148,
        
        COMMAND_CLASS_SWITCH_ALL = 39,
        
        COMMAND_CLASS_INDICATOR = 135,
        
        COMMAND_CLASS_THERMOSTAT_SETPOINT = 67,
        
        COMMAND_CLASS_SCENE_ACTUATOR_CONF = 44,
        
        COMMAND_CLASS_CONTROLLER_REPLICATION = 33,
        
        /// <summary>
        /// Value 0 also maps to this name, so a zero byte displays as "No Operation".
        /// </summary>
        COMMAND_CLASS_NO_OPERATION = 0,
        
        COMMAND_CLASS_PROTECTION = 117,
        
        COMMAND_CLASS_ALARM = 113,
        
        COMMAND_CLASS_SWITCH_MULTILEVEL = 38,
        
        COMMAND_CLASS_THERMOSTAT_HEATING = 56,
        
        COMMAND_CLASS_LOCK = 118,
        
        COMMAND_CLASS_LANGUAGE = 137,
        
        COMMAND_CLASS_GARAGE_DOOR = 100,
        
        COMMAND_CLASS_CLOCK = 129,
        
        COMMAND_CLASS_WAKE_UP = 132,
        
        COMMAND_CLASS_DISPLAY = 97,
        
        COMMAND_CLASS_TIME = 138,
        
        COMMAND_CLASS_SWITCH_TOGGLE_BINARY = 40,
        
        COMMAND_CLASS_THERMOSTAT_FAN_STATE = 69,
        
        COMMAND_CLASS_ACTUATOR_MULTILEVEL = 120,
        
        COMMAND_CLASS_ENERGY_PRODUCTION = 144,
        
        COMMAND_CLASS_AV_CONTENT_SEARCH_MD = 150,
        
        COMMAND_CLASS_POWERLEVEL = 115,
    }
}
