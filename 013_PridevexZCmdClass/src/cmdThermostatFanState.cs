using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for THERMOSTAT_FAN_STATE_CMD_CLASS
    /// </summary>  
    public class cmdThermostatFanState
    {
        /// <summary>
        /// Version of THERMOSTAT_FAN_STATE CC
        /// </summary>        
        public const byte THERMOSTAT_FAN_STATE_VERSION = 1;  

        /// <summary>
        /// Read-only like operating state: GET 0x02 and REPORT 0x03, with no SET defined. Code 0x01
        /// is unused in this class.
        /// </summary>
        public const cmds THERMOSTAT_FAN_STATE_REPORT = cmds.THERMOSTAT_FAN_STATE_REPORT;
        public const cmds THERMOSTAT_FAN_STATE_GET = cmds.THERMOSTAT_FAN_STATE_GET;
        
        /// <summary>
        /// THERMOSTAT_FAN_STATE CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// THERMOSTAT_FAN_STATE_REPORT'command
            /// </summary>        
            THERMOSTAT_FAN_STATE_REPORT = 0x03,
            /// <summary>
            /// THERMOSTAT_FAN_STATE_GET'command
            /// </summary>        
            THERMOSTAT_FAN_STATE_GET = 0x02,
        }
    }
}
