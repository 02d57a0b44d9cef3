using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for MANUFACTURER_SPECIFIC_CMD_CLASS
    /// </summary>  
    public class cmdManufacturerSpecific
    {
        /// <summary>
        /// Version of MANUFACTURER_SPECIFIC CC
        /// </summary>        
        public const byte MANUFACTURER_SPECIFIC_VERSION = 1;  

        /// <summary>
        /// GET 0x04 is answered by REPORT 0x05, the only two codes here, so this class only reads
        /// and never writes.
        /// </summary>
        public const cmds MANUFACTURER_SPECIFIC_GET = cmds.MANUFACTURER_SPECIFIC_GET;
        public const cmds MANUFACTURER_SPECIFIC_REPORT = cmds.MANUFACTURER_SPECIFIC_REPORT;
        
        /// <summary>
        /// MANUFACTURER_SPECIFIC CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// MANUFACTURER_SPECIFIC_GET'command
            /// </summary>        
            MANUFACTURER_SPECIFIC_GET = 0x04,
            /// <summary>
            /// MANUFACTURER_SPECIFIC_REPORT'command
            /// </summary>        
            MANUFACTURER_SPECIFIC_REPORT = 0x05,
        }
    }
}
