using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for BASIC_WINDOW_COVERING_CMD_CLASS
    /// </summary>  
    public class cmdBasicWindowCovering
    {
        /// <summary>
        /// Version of BASIC_WINDOW_COVERING CC
        /// </summary>        
        public const byte BASIC_WINDOW_COVERING_VERSION = 1;  

        /// <summary>
        /// START_LEVEL_CHANGE 0x01 and STOP_LEVEL_CHANGE 0x02 are the only codes here, so this
        /// class has no GET or REPORT to read a position back.
        /// </summary>
        public const cmds BASIC_WINDOW_COVERING_START_LEVEL_CHANGE = cmds.BASIC_WINDOW_COVERING_START_LEVEL_CHANGE;
        public const cmds BASIC_WINDOW_COVERING_STOP_LEVEL_CHANGE = cmds.BASIC_WINDOW_COVERING_STOP_LEVEL_CHANGE;
        
        /// <summary>
        /// BASIC_WINDOW_COVERING CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// BASIC_WINDOW_COVERING_START_LEVEL_CHANGE'command
            /// </summary>        
            BASIC_WINDOW_COVERING_START_LEVEL_CHANGE = 0x01,
            /// <summary>
            /// BASIC_WINDOW_COVERING_STOP_LEVEL_CHANGE'command
            /// </summary>        
            BASIC_WINDOW_COVERING_STOP_LEVEL_CHANGE = 0x02,
        }
    }
}
