/**
 * @addtogroup Internal
 * @{
 */

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// 
    ///simple command class, This provides a common and simple interface across all command classes, 
    ///e.g. reporting on/off status so the GET SET and REPORT commands are available in this command class
    /// </summary>
    public class cmdBasic
    {
        /// <summary>
        /// This is the command class version
        /// </summary>
        public const byte BASIC_VERSION = 1;
        // commands for Basic command class
        /// <summary>
        /// Youc an set the values on base of switch on and off so the value varies typically 
        /// from 0x00 to 0xFF or it can be best described as short type or an int with special values on the end.
        /// Value of 0x00 all nodes in the network should switch the state to off, a value of 0xFF should switch to on state.
        /// </summary>
        public const cmds BASIC_SET = cmds.BASIC_SET;               // short
        /// <summary>
        /// Each const mirrors an enum member, so callers can write cmdBasic.BASIC_SET without
        /// naming the enum. Change both together.
        /// </summary>
        public const cmds BASIC_REPORT = cmds.BASIC_REPORT;             // this works hand in hand wiht the Set and Get commands the report should have a value in the range of the set type
        /// <summary>
        /// BASIC_ON and BASIC_OFF are values sent in the Set payload, not command bytes. BASIC_OFF
        /// shares the value 0 with no command here, but BASIC_SET is 1.
        /// </summary>
        public const cmds BASIC_ON = cmds.BASIC_ON;                // same as 0xFF and used to command the node to be on
        public const cmds BASIC_OFF = cmds.BASIC_OFF;               // 00 and used to command the node to be off
        public const cmds BASIC_GET = cmds.BASIC_GET;                 // this gets the current state of the variable
        // enumerated commands for command class.
        public enum cmds
        {
            BASIC_SET = 0x01,               // short
            BASIC_REPORT = 0x03,             // this works hand in hand wiht the Set and Get commands the report should have a value in the range of the set type
            /// <summary>
            /// 0xFF is the on value carried in a Set or Report payload, not a command byte.
            /// </summary>
            BASIC_ON = 0xFF,                // same as 0xFF and used to command the node to be on
            /// <summary>
            /// 0x00 is the off value carried in a payload.
            /// </summary>
            BASIC_OFF = 0x00,               // 00 and used to command the node to be off
            BASIC_GET = 0x02,                 // this gets the current state of the variable
        }
    }
}
/* @} */
