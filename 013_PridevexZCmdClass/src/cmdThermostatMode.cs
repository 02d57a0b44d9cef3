using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for THERMOSTAT_MODE_CMD_CLASS
    /// </summary>  
    public class cmdThermostatMode
    {
        /// <summary>
        /// Version of THERMOSTAT_MODE CC
        /// </summary>        
        public const byte THERMOSTAT_MODE_VERSION = 1;  

        /// <summary>
        /// SET 0x01, GET 0x02 and REPORT 0x03 handle the mode itself, and SUPPORTED_GET 0x04 is
        /// answered by SUPPORTED_REPORT 0x05. This layout matches the setpoint and fan mode classes
        /// exactly.
        /// </summary>
        public const cmds THERMOSTAT_MODE_SUPPORTED_GET = cmds.THERMOSTAT_MODE_SUPPORTED_GET;
        public const cmds THERMOSTAT_MODE_SET = cmds.THERMOSTAT_MODE_SET;
        public const cmds THERMOSTAT_MODE_REPORT = cmds.THERMOSTAT_MODE_REPORT;
        public const cmds THERMOSTAT_MODE_SUPPORTED_REPORT = cmds.THERMOSTAT_MODE_SUPPORTED_REPORT;
        public const cmds THERMOSTAT_MODE_GET = cmds.THERMOSTAT_MODE_GET;
        
        /// <summary>
        /// THERMOSTAT_MODE CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// THERMOSTAT_MODE_SUPPORTED_GET'command
            /// </summary>        
            THERMOSTAT_MODE_SUPPORTED_GET = 0x04,
            /// <summary>
            /// THERMOSTAT_MODE_SET'command
            /// </summary>        
            THERMOSTAT_MODE_SET = 0x01,
            /// <summary>
            /// THERMOSTAT_MODE_REPORT'command
            /// </summary>        
            THERMOSTAT_MODE_REPORT = 0x03,
            /// <summary>
            /// THERMOSTAT_MODE_SUPPORTED_REPORT'command
            /// </summary>        
            THERMOSTAT_MODE_SUPPORTED_REPORT = 0x05,
            /// <summary>
            /// THERMOSTAT_MODE_GET'command
            /// </summary>        
            THERMOSTAT_MODE_GET = 0x02,
        }
    }
}
