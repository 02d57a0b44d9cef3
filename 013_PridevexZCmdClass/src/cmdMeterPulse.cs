using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for METER_PULSE_CMD_CLASS
    /// </summary>  
    public class cmdMeterPulse
    {
        /// <summary>
        /// Version of METER_PULSE CC
        /// </summary>        
        public const byte METER_PULSE_VERSION = 1;  

        /// <summary>
        /// Constants mirror the enum members. GET is 0x04 and REPORT is 0x05, one apart, as in
        /// several other classes here.
        /// </summary>
        public const cmds METER_PULSE_GET = cmds.METER_PULSE_GET;
        public const cmds METER_PULSE_REPORT = cmds.METER_PULSE_REPORT;
        
        /// <summary>
        /// METER_PULSE CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// METER_PULSE_GET'command
            /// </summary>        
            METER_PULSE_GET = 0x04,
            /// <summary>
            /// METER_PULSE_REPORT'command
            /// </summary>        
            METER_PULSE_REPORT = 0x05,
        }
    }
}
