/*
 * Puts two kinds of values in one cmds enum. One kind is the GET and REPORT command numbers, 0x04
 * and 0x05. The other is the masks, shift and scale codes for unpacking a packed byte; the masks
 * 0xE0, 0x18 and 0x07 cover all eight bits with no overlap. Each class-level const repeats one
 * enum member.
 */
using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for SENSOR_MULTILEVEL_CMD_CLASS
    /// </summary>  
    public class cmdSensorMultilevel
    {
        /// <summary>
        /// Version of SENSOR_MULTILEVEL CC
        /// </summary>        
        public const byte SENSOR_MULTILEVEL_VERSION = 1;  

        /// <summary>
        /// Example with a byte b = 0x4A: (b &amp; 0xE0) &gt;&gt; 5 gives 2 from PRECISION_MASK, (b
        /// &amp; 0x18) &gt;&gt; SCALE_SHIFT gives 1 from SCALE_MASK, and b &amp; 0x07 gives 2 from
        /// SIZE_MASK. Each mask and the shift must be cast to int first, because they are typed
        /// cmds.
        /// </summary>
        public const cmds SENSOR_MULTILEVEL_PRECISION_MASK = cmds.SENSOR_MULTILEVEL_PRECISION_MASK;
        public const cmds SENSOR_MULTILEVEL_GET = cmds.SENSOR_MULTILEVEL_GET;
        /// <summary>
        /// The scale codes 0x00 and 0x01 are meant to be compared with the field after masking and
        /// shifting, not with the raw byte. In the example above, the scale field 1 matches
        /// TEMPERATURE_SCALE_F.
        /// </summary>
        public const cmds SENSOR_MULTILEVEL_TYPE_TEMPERATURE_SCALE_F = cmds.SENSOR_MULTILEVEL_TYPE_TEMPERATURE_SCALE_F;
        public const cmds SENSOR_MULTILEVEL_TYPE_TEMPERATURE_SCALE_C = cmds.SENSOR_MULTILEVEL_TYPE_TEMPERATURE_SCALE_C;
        public const cmds SENSOR_MULTILEVEL_SCALE_MASK = cmds.SENSOR_MULTILEVEL_SCALE_MASK;
        public const cmds SENSOR_MULTILEVEL_SCALE_SHIFT = cmds.SENSOR_MULTILEVEL_SCALE_SHIFT;
        public const cmds SENSOR_MULTILEVEL_REPORT = cmds.SENSOR_MULTILEVEL_REPORT;
        public const cmds SENSOR_MULTILEVEL_SIZE_MASK = cmds.SENSOR_MULTILEVEL_SIZE_MASK;
        
        /// <summary>
        /// SENSOR_MULTILEVEL CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// SENSOR_MULTILEVEL_PRECISION_MASK'command
            /// </summary>        
            SENSOR_MULTILEVEL_PRECISION_MASK = 0xE0,
            /// <summary>
            /// SENSOR_MULTILEVEL_GET'command
            /// </summary>        
            SENSOR_MULTILEVEL_GET = 0x04,
            /// <summary>
            /// SENSOR_MULTILEVEL_TYPE_TEMPERATURE_SCALE_F'command
            /// </summary>        
            SENSOR_MULTILEVEL_TYPE_TEMPERATURE_SCALE_F = 0x01,
            /// <summary>
            /// SENSOR_MULTILEVEL_TYPE_TEMPERATURE_SCALE_C'command
            /// </summary>        
            SENSOR_MULTILEVEL_TYPE_TEMPERATURE_SCALE_C = 0x00,
            /// <summary>
            /// SENSOR_MULTILEVEL_SCALE_MASK'command
            /// </summary>        
            SENSOR_MULTILEVEL_SCALE_MASK = 0x18,
            /// <summary>
            /// SENSOR_MULTILEVEL_SCALE_SHIFT'command
            /// </summary>        
            SENSOR_MULTILEVEL_SCALE_SHIFT = 0x03,
            /// <summary>
            /// SENSOR_MULTILEVEL_REPORT'command
            /// </summary>        
            SENSOR_MULTILEVEL_REPORT = 0x05,
            /// <summary>
            /// SENSOR_MULTILEVEL_SIZE_MASK'command
            /// </summary>        
            SENSOR_MULTILEVEL_SIZE_MASK = 0x07,
        }
    }
}
