using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for POWERLEVEL_CMD_CLASS
    /// </summary>  
    public class cmdPowerlevel
    {
        /// <summary>
        /// Version of POWERLEVEL CC
        /// </summary>        
        public const byte POWERLEVEL_VERSION = 1;  

        /// <summary>
        /// ZW_TEST_FAILED is 0x00 and is not a command code like the others here; it is listed with
        /// them in the same enum. Powerlevel uses SET 0x01, GET 0x02, REPORT 0x03, and TEST_NODE
        /// uses SET 0x04, GET 0x05, REPORT 0x06.
        /// </summary>
        public const cmds POWERLEVEL_TEST_NODE_SET = cmds.POWERLEVEL_TEST_NODE_SET;
        public const cmds POWERLEVEL_SET = cmds.POWERLEVEL_SET;
        public const cmds ZW_TEST_FAILED = cmds.ZW_TEST_FAILED;
        public const cmds POWERLEVEL_TEST_NODE_REPORT = cmds.POWERLEVEL_TEST_NODE_REPORT;
        public const cmds POWERLEVEL_REPORT = cmds.POWERLEVEL_REPORT;
        public const cmds POWERLEVEL_TEST_NODE_GET = cmds.POWERLEVEL_TEST_NODE_GET;
        public const cmds POWERLEVEL_GET = cmds.POWERLEVEL_GET;
        
        /// <summary>
        /// POWERLEVEL CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// POWERLEVEL_TEST_NODE_SET'command
            /// </summary>        
            POWERLEVEL_TEST_NODE_SET = 0x04,
            /// <summary>
            /// POWERLEVEL_SET'command
            /// </summary>        
            POWERLEVEL_SET = 0x01,
            /// <summary>
            /// ZW_TEST_FAILED'command
            /// </summary>        
            ZW_TEST_FAILED = 0x00,
            /// <summary>
            /// POWERLEVEL_TEST_NODE_REPORT'command
            /// </summary>        
            POWERLEVEL_TEST_NODE_REPORT = 0x06,
            /// <summary>
            /// POWERLEVEL_REPORT'command
            /// </summary>        
            POWERLEVEL_REPORT = 0x03,
            /// <summary>
            /// POWERLEVEL_TEST_NODE_GET'command
            /// </summary>        
            POWERLEVEL_TEST_NODE_GET = 0x05,
            /// <summary>
            /// POWERLEVEL_GET'command
            /// </summary>        
            POWERLEVEL_GET = 0x02,
        }
    }
}
