/*
 * Names the three one-byte command numbers of one command class, together with its version. SET,
 * GET and REPORT sit at 0x01, 0x02 and 0x03. Each class-level const repeats one member of the
 * nested cmds enum, so callers can leave out the cmds qualifier.
 */
using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for MOVE_TO_POSITION_WINDOW_COVERING_CMD_CLASS
    /// </summary>  
    public class cmdMoveToPositionWindowCovering
    {
        /// <summary>
        /// Version of MOVE_TO_POSITION_WINDOW_COVERING CC
        /// </summary>        
        public const byte MOVE_TO_POSITION_WINDOW_COVERING_VERSION = 1;  

        /// <summary>
        /// The aliases are typed cmds, so writing one into a byte frame needs a cast:
        /// (byte)MOVE_TO_POSITION_WINDOW_COVERING_REPORT is 0x03.
        /// </summary>
        public const cmds MOVE_TO_POSITION_WINDOW_COVERING_SET = cmds.MOVE_TO_POSITION_WINDOW_COVERING_SET;
        public const cmds MOVE_TO_POSITION_WINDOW_COVERING_REPORT = cmds.MOVE_TO_POSITION_WINDOW_COVERING_REPORT;
        public const cmds MOVE_TO_POSITION_WINDOW_COVERING_GET = cmds.MOVE_TO_POSITION_WINDOW_COVERING_GET;
        
        /// <summary>
        /// MOVE_TO_POSITION_WINDOW_COVERING CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// MOVE_TO_POSITION_WINDOW_COVERING_SET'command
            /// </summary>        
            MOVE_TO_POSITION_WINDOW_COVERING_SET = 0x01,
            /// <summary>
            /// MOVE_TO_POSITION_WINDOW_COVERING_REPORT'command
            /// </summary>        
            MOVE_TO_POSITION_WINDOW_COVERING_REPORT = 0x03,
            /// <summary>
            /// MOVE_TO_POSITION_WINDOW_COVERING_GET'command
            /// </summary>        
            MOVE_TO_POSITION_WINDOW_COVERING_GET = 0x02,
        }
    }
}
