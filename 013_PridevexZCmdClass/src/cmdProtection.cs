using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for PROTECTION_CMD_CLASS
    /// </summary>  
    public class cmdProtection
    {
        /// <summary>
        /// Version of PROTECTION CC
        /// </summary>        
        public const byte PROTECTION_VERSION = 1;  

        /// <summary>
        /// PROTECTION_OFF is 0x00, outside the command range 0x01 to 0x03 used by SET, GET and
        /// REPORT, and it shares its value with no command in this class. Check it separately when
        /// matching a received byte against the commands.
        /// </summary>
        public const cmds PROTECTION_SET = cmds.PROTECTION_SET;
        public const cmds PROTECTION_OFF = cmds.PROTECTION_OFF;
        public const cmds PROTECTION_REPORT = cmds.PROTECTION_REPORT;
        public const cmds PROTECTION_GET = cmds.PROTECTION_GET;
        
        /// <summary>
        /// PROTECTION CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// PROTECTION_SET'command
            /// </summary>        
            PROTECTION_SET = 0x01,
            /// <summary>
            /// PROTECTION_OFF'command
            /// </summary>        
            PROTECTION_OFF = 0x00,
            /// <summary>
            /// PROTECTION_REPORT'command
            /// </summary>        
            PROTECTION_REPORT = 0x03,
            /// <summary>
            /// PROTECTION_GET'command
            /// </summary>        
            PROTECTION_GET = 0x02,
        }
    }
}
