using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for MULTI_INSTANCE_CMD_CLASS
    /// </summary>  
    public class cmdMultiInstance
    {
        /// <summary>
        /// Version of MULTI_INSTANCE CC
        /// </summary>        
        public const byte MULTI_INSTANCE_VERSION = 1;  

        /// <summary>
        /// GET 0x04 is answered by REPORT 0x05, and CMD_ENCAP 0x06 is a separate command. Codes
        /// 0x01 to 0x03 are not used in this class.
        /// </summary>
        public const cmds MULTI_INSTANCE_GET = cmds.MULTI_INSTANCE_GET;
        public const cmds MULTI_INSTANCE_CMD_ENCAP = cmds.MULTI_INSTANCE_CMD_ENCAP;
        public const cmds MULTI_INSTANCE_REPORT = cmds.MULTI_INSTANCE_REPORT;
        
        /// <summary>
        /// MULTI_INSTANCE CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// MULTI_INSTANCE_GET'command
            /// </summary>        
            MULTI_INSTANCE_GET = 0x04,
            /// <summary>
            /// MULTI_INSTANCE_CMD_ENCAP'command
            /// </summary>        
            MULTI_INSTANCE_CMD_ENCAP = 0x06,
            /// <summary>
            /// MULTI_INSTANCE_REPORT'command
            /// </summary>        
            MULTI_INSTANCE_REPORT = 0x05,
        }
    }
}
