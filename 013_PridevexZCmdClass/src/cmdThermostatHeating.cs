/*
 * Names the command numbers of one command class, together with its version, through the nested
 * cmds enum, with one class-level const per member. The values form groups: MODE at 0x01 to 0x03,
 * SETPOINT at 0x04 to 0x06, RELAY_STATUS GET and REPORT at 0x09 and 0x0A, STATUS at 0x0B to 0x0D,
 * and TIMED_OFF_SET alone at 0x11. No member holds 0x07, 0x08, 0x0E, 0x0F or 0x10.
 */
using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for THERMOSTAT_HEATING_CMD_CLASS
    /// </summary>  
    public class cmdThermostatHeating
    {
        /// <summary>
        /// Version of THERMOSTAT_HEATING CC
        /// </summary>        
        public const byte THERMOSTAT_HEATING_VERSION = 1;  

        /// <summary>
        /// STATUS_REPORT, at 0x0D, tops the STATUS group (SET 0x0B, GET 0x0C). That group is
        /// separate from RELAY_STATUS, whose numbers are 0x09 and 0x0A.
        /// </summary>
        public const cmds THERMOSTAT_HEATING_STATUS_REPORT = cmds.THERMOSTAT_HEATING_STATUS_REPORT;
        /// <summary>
        /// RELAY_STATUS has a GET and a REPORT but no SET in this enum, so the pair starts at 0x09
        /// instead of forming a SET, GET, REPORT triple.
        /// </summary>
        public const cmds THERMOSTAT_HEATING_RELAY_STATUS_GET = cmds.THERMOSTAT_HEATING_RELAY_STATUS_GET;
        public const cmds THERMOSTAT_HEATING_SETPOINT_SET = cmds.THERMOSTAT_HEATING_SETPOINT_SET;
        public const cmds THERMOSTAT_HEATING_MODE_SET = cmds.THERMOSTAT_HEATING_MODE_SET;
        public const cmds THERMOSTAT_HEATING_SETPOINT_REPORT = cmds.THERMOSTAT_HEATING_SETPOINT_REPORT;
        public const cmds THERMOSTAT_HEATING_STATUS_GET = cmds.THERMOSTAT_HEATING_STATUS_GET;
        public const cmds THERMOSTAT_HEATING_MODE_REPORT = cmds.THERMOSTAT_HEATING_MODE_REPORT;
        public const cmds THERMOSTAT_HEATING_SETPOINT_GET = cmds.THERMOSTAT_HEATING_SETPOINT_GET;
        public const cmds THERMOSTAT_HEATING_STATUS_SET = cmds.THERMOSTAT_HEATING_STATUS_SET;
        public const cmds THERMOSTAT_HEATING_RELAY_STATUS_REPORT = cmds.THERMOSTAT_HEATING_RELAY_STATUS_REPORT;
        /// <summary>
        /// TIMED_OFF_SET, at 0x11, is the highest value and has no GET or REPORT here. A byte in a
        /// gap, such as 0x0E, cast to cmds matches no name: Enum.IsDefined returns false and
        /// ToString gives the decimal number "14".
        /// </summary>
        public const cmds THERMOSTAT_HEATING_TIMED_OFF_SET = cmds.THERMOSTAT_HEATING_TIMED_OFF_SET;
        public const cmds THERMOSTAT_HEATING_MODE_GET = cmds.THERMOSTAT_HEATING_MODE_GET;
        
        /// <summary>
        /// THERMOSTAT_HEATING CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// THERMOSTAT_HEATING_STATUS_REPORT'command
            /// </summary>        
            THERMOSTAT_HEATING_STATUS_REPORT = 0x0D,
            /// <summary>
            /// THERMOSTAT_HEATING_RELAY_STATUS_GET'command
            /// </summary>        
            THERMOSTAT_HEATING_RELAY_STATUS_GET = 0x09,
            /// <summary>
            /// THERMOSTAT_HEATING_SETPOINT_SET'command
            /// </summary>        
            THERMOSTAT_HEATING_SETPOINT_SET = 0x04,
            /// <summary>
            /// THERMOSTAT_HEATING_MODE_SET'command
            /// </summary>        
            THERMOSTAT_HEATING_MODE_SET = 0x01,
            /// <summary>
            /// THERMOSTAT_HEATING_SETPOINT_REPORT'command
            /// </summary>        
            THERMOSTAT_HEATING_SETPOINT_REPORT = 0x06,
            /// <summary>
            /// THERMOSTAT_HEATING_STATUS_GET'command
            /// </summary>        
            THERMOSTAT_HEATING_STATUS_GET = 0x0C,
            /// <summary>
            /// THERMOSTAT_HEATING_MODE_REPORT'command
            /// </summary>        
            THERMOSTAT_HEATING_MODE_REPORT = 0x03,
            /// <summary>
            /// THERMOSTAT_HEATING_SETPOINT_GET'command
            /// </summary>        
            THERMOSTAT_HEATING_SETPOINT_GET = 0x05,
            /// <summary>
            /// THERMOSTAT_HEATING_STATUS_SET'command
            /// </summary>        
            THERMOSTAT_HEATING_STATUS_SET = 0x0B,
            /// <summary>
            /// THERMOSTAT_HEATING_RELAY_STATUS_REPORT'command
            /// </summary>        
            THERMOSTAT_HEATING_RELAY_STATUS_REPORT = 0x0A,
            /// <summary>
            /// THERMOSTAT_HEATING_TIMED_OFF_SET'command
            /// </summary>        
            THERMOSTAT_HEATING_TIMED_OFF_SET = 0x11,
            /// <summary>
            /// THERMOSTAT_HEATING_MODE_GET'command
            /// </summary>        
            THERMOSTAT_HEATING_MODE_GET = 0x02,
        }
    }
}
