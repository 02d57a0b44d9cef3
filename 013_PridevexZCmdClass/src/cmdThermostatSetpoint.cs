/*
 * Names the command numbers of one command class, together with its version. SET, GET and REPORT
 * sit at 0x01, 0x02 and 0x03, and SUPPORTED_GET and SUPPORTED_REPORT at 0x04 and 0x05, the same
 * numbering as the fan-mode and mode classes. Each class-level const repeats one nested cmds
 * member.
 */
using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for THERMOSTAT_SETPOINT_CMD_CLASS
    /// </summary>  
    public class cmdThermostatSetpoint
    {
        /// <summary>
        /// Version of THERMOSTAT_SETPOINT CC
        /// </summary>        
        public const byte THERMOSTAT_SETPOINT_VERSION = 1;  

        /// <summary>
        /// Because these are const, their values are copied into the code that uses them at build
        /// time, so a change to the enum takes effect in another assembly only after that assembly
        /// is rebuilt. For example, (byte)THERMOSTAT_SETPOINT_SUPPORTED_REPORT is 0x05.
        /// </summary>
        public const cmds THERMOSTAT_SETPOINT_SUPPORTED_GET = cmds.THERMOSTAT_SETPOINT_SUPPORTED_GET;
        public const cmds THERMOSTAT_SETPOINT_SET = cmds.THERMOSTAT_SETPOINT_SET;
        public const cmds THERMOSTAT_SETPOINT_REPORT = cmds.THERMOSTAT_SETPOINT_REPORT;
        public const cmds THERMOSTAT_SETPOINT_SUPPORTED_REPORT = cmds.THERMOSTAT_SETPOINT_SUPPORTED_REPORT;
        public const cmds THERMOSTAT_SETPOINT_GET = cmds.THERMOSTAT_SETPOINT_GET;
        
        /// <summary>
        /// THERMOSTAT_SETPOINT CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// THERMOSTAT_SETPOINT_SUPPORTED_GET'command
            /// </summary>        
            THERMOSTAT_SETPOINT_SUPPORTED_GET = 0x04,
            /// <summary>
            /// THERMOSTAT_SETPOINT_SET'command
            /// </summary>        
            THERMOSTAT_SETPOINT_SET = 0x01,
            /// <summary>
            /// THERMOSTAT_SETPOINT_REPORT'command
            /// </summary>        
            THERMOSTAT_SETPOINT_REPORT = 0x03,
            /// <summary>
            /// THERMOSTAT_SETPOINT_SUPPORTED_REPORT'command
            /// </summary>        
            THERMOSTAT_SETPOINT_SUPPORTED_REPORT = 0x05,
            /// <summary>
            /// THERMOSTAT_SETPOINT_GET'command
            /// </summary>        
            THERMOSTAT_SETPOINT_GET = 0x02,
        }
    }
}
