using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for CONFIGURATION_CMD_CLASS
    /// </summary>  
    public class cmdConfiguration
    {
        /// <summary>
        /// Version of CONFIGURATION CC
        /// </summary>        
        public const byte CONFIGURATION_VERSION = 1;  

        /// <summary>
        /// SET 0x04, GET 0x05 and REPORT 0x06 are commands, while SIZE_MASK 0x07 is a bit mask over
        /// the low three bits, not a command code. Its numeric value does follow REPORT, so do not
        /// treat the list as a range of commands.
        /// </summary>
        public const cmds CONFIGURATION_SET = cmds.CONFIGURATION_SET;
        public const cmds CONFIGURATION_REPORT = cmds.CONFIGURATION_REPORT;
        public const cmds CONFIGURATION_GET = cmds.CONFIGURATION_GET;
        public const cmds CONFIGURATION_SIZE_MASK = cmds.CONFIGURATION_SIZE_MASK;
        
        /// <summary>
        /// CONFIGURATION CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// CONFIGURATION_SET'command
            /// </summary>        
            CONFIGURATION_SET = 0x04,
            /// <summary>
            /// CONFIGURATION_REPORT'command
            /// </summary>        
            CONFIGURATION_REPORT = 0x06,
            /// <summary>
            /// CONFIGURATION_GET'command
            /// </summary>        
            CONFIGURATION_GET = 0x05,
            /// <summary>
            /// CONFIGURATION_SIZE_MASK'command
            /// </summary>        
            CONFIGURATION_SIZE_MASK = 0x07,
        }
    }
}
