/*
 * Names the command numbers of one command class, together with its version. SET, GET and REPORT
 * sit at 0x01 to 0x03, then SUPPORTED_GET and SUPPORTED_REPORT at 0x04 and 0x05. Each class-level
 * const repeats a member of the nested cmds enum.
 */
using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for THERMOSTAT_FAN_MODE_CMD_CLASS
    /// </summary>  
    public class cmdThermostatFanMode
    {
        /// <summary>
        /// Version of THERMOSTAT_FAN_MODE CC
        /// </summary>        
        public const byte THERMOSTAT_FAN_MODE_VERSION = 1;  

        /// <summary>
        /// In both pairs the REPORT is the GET plus one: 0x02 to 0x03 and 0x04 to 0x05. The aliases
        /// are typed cmds, so a byte frame needs a cast such as
        /// (byte)THERMOSTAT_FAN_MODE_SUPPORTED_GET, which gives 0x04.
        /// </summary>
        public const cmds THERMOSTAT_FAN_MODE_SUPPORTED_GET = cmds.THERMOSTAT_FAN_MODE_SUPPORTED_GET;
        public const cmds THERMOSTAT_FAN_MODE_SET = cmds.THERMOSTAT_FAN_MODE_SET;
        public const cmds THERMOSTAT_FAN_MODE_REPORT = cmds.THERMOSTAT_FAN_MODE_REPORT;
        public const cmds THERMOSTAT_FAN_MODE_SUPPORTED_REPORT = cmds.THERMOSTAT_FAN_MODE_SUPPORTED_REPORT;
        public const cmds THERMOSTAT_FAN_MODE_GET = cmds.THERMOSTAT_FAN_MODE_GET;
        
        /// <summary>
        /// THERMOSTAT_FAN_MODE CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// THERMOSTAT_FAN_MODE_SUPPORTED_GET'command
            /// </summary>        
            THERMOSTAT_FAN_MODE_SUPPORTED_GET = 0x04,
            /// <summary>
            /// THERMOSTAT_FAN_MODE_SET'command
            /// </summary>        
            THERMOSTAT_FAN_MODE_SET = 0x01,
            /// <summary>
            /// THERMOSTAT_FAN_MODE_REPORT'command
            /// </summary>        
            THERMOSTAT_FAN_MODE_REPORT = 0x03,
            /// <summary>
            /// THERMOSTAT_FAN_MODE_SUPPORTED_REPORT'command
            /// </summary>        
            THERMOSTAT_FAN_MODE_SUPPORTED_REPORT = 0x05,
            /// <summary>
            /// THERMOSTAT_FAN_MODE_GET'command
            /// </summary>        
            THERMOSTAT_FAN_MODE_GET = 0x02,
        }
    }
}
