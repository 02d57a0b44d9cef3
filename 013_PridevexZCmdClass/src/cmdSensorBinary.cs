using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for SENSOR_BINARY_CMD_CLASS
    /// </summary>  
    public class cmdSensorBinary
    {
        /// <summary>
        /// Version of SENSOR_BINARY CC
        /// </summary>        
        public const byte SENSOR_BINARY_VERSION = 1;  

        /// <summary>
        /// Constants mirror the enum so callers need not name the nested type. GET is 0x02 and
        /// REPORT is 0x03; only these two codes are defined, so the class offers no SET.
        /// </summary>
        public const cmds SENSOR_BINARY_REPORT = cmds.SENSOR_BINARY_REPORT;
        public const cmds SENSOR_BINARY_GET = cmds.SENSOR_BINARY_GET;
        
        /// <summary>
        /// SENSOR_BINARY CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// SENSOR_BINARY_REPORT'command
            /// </summary>        
            SENSOR_BINARY_REPORT = 0x03,
            /// <summary>
            /// SENSOR_BINARY_GET'command
            /// </summary>        
            SENSOR_BINARY_GET = 0x02,
        }
    }
}
