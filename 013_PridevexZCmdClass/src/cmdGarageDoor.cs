using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for garage_door_CMD_CLASS
    /// </summary>  
    public class cmdGarageDoor
    {
        /// <summary>
        /// Version of GARAGE_DOOR CC
        /// </summary>        
        public const byte GARAGE_DOOR_VERSION = 1;  

        /// <summary>
        /// The order differs from the usual trio: GET is 0x01 and REPORT 0x02, then
        /// START_LEVEL_CHANGE 0x03 and STOP_LEVEL_CHANGE 0x04. No SET is defined.
        /// </summary>
        public const cmds GARAGE_DOOR_STOP_LEVEL_CHANGE = cmds.GARAGE_DOOR_STOP_LEVEL_CHANGE;
        public const cmds GARAGE_DOOR_GET = cmds.GARAGE_DOOR_GET;
        public const cmds GARAGE_DOOR_START_LEVEL_CHANGE = cmds.GARAGE_DOOR_START_LEVEL_CHANGE;
        public const cmds GARAGE_DOOR_REPORT = cmds.GARAGE_DOOR_REPORT;
        
        /// <summary>
        /// GARAGE_DOOR CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// GARAGE_DOOR_STOP_LEVEL_CHANGE'command
            /// </summary>        
            GARAGE_DOOR_STOP_LEVEL_CHANGE = 0x04,
            /// <summary>
            /// GARAGE_DOOR_GET'command
            /// </summary>        
            GARAGE_DOOR_GET = 0x01,
            /// <summary>
            /// GARAGE_DOOR_START_LEVEL_CHANGE'command
            /// </summary>        
            GARAGE_DOOR_START_LEVEL_CHANGE = 0x03,
            /// <summary>
            /// GARAGE_DOOR_REPORT'command
            /// </summary>        
            GARAGE_DOOR_REPORT = 0x02,
        }
    }
}
