using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for THERMOSTAT_OPERATING_STATE_CMD_CLASS
    /// </summary>  
    public class cmdThermostatOperatingState
    {
        /// <summary>
        /// Version of THERMOSTAT_OPERATING_STATE CC
        /// </summary>        
        public const byte THERMOSTAT_OPERATING_STATE_VERSION = 1;  

        /// <summary>
        /// Only GET 0x02 and REPORT 0x03 exist, so the operating state can be read but never set
        /// through this class. Code 0x01 is unused here.
        /// </summary>
        public const cmds THERMOSTAT_OPERATING_STATE_REPORT = cmds.THERMOSTAT_OPERATING_STATE_REPORT;
        public const cmds THERMOSTAT_OPERATING_STATE_GET = cmds.THERMOSTAT_OPERATING_STATE_GET;
        
        /// <summary>
        /// THERMOSTAT_OPERATING_STATE CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// THERMOSTAT_OPERATING_STATE_REPORT'command
            /// </summary>        
            THERMOSTAT_OPERATING_STATE_REPORT = 0x03,
            /// <summary>
            /// THERMOSTAT_OPERATING_STATE_GET'command
            /// </summary>        
            THERMOSTAT_OPERATING_STATE_GET = 0x02,
        }
    }
}
