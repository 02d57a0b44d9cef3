using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for ALARM_CMD_CLASS
    /// </summary>  
    public class cmdAlarm
    {
        /// <summary>
        /// Version of ALARM CC
        /// </summary>        
        public const byte ALARM_VERSION = 1;  

        /// <summary>
        /// GET 0x04 is answered by REPORT 0x05. No SET exists, so this class only reads alarm
        /// state.
        /// </summary>
        public const cmds ALARM_GET = cmds.ALARM_GET;
        public const cmds ALARM_REPORT = cmds.ALARM_REPORT;
        
        /// <summary>
        /// ALARM CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// ALARM_GET'command
            /// </summary>        
            ALARM_GET = 0x04,
            /// <summary>
            /// ALARM_REPORT'command
            /// </summary>        
            ALARM_REPORT = 0x05,
        }
    }
}
