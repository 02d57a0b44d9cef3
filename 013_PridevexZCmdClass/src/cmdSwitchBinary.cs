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
    public class cmdSwitchBinary
    {
        /// <summary>
        /// This is the command class version
        /// </summary>
        public const byte SWITCH_BINARY_VERSION = 1;

        // commands for cmdSwitchBinary command class

        /// <summary>
        /// Youc an set the values on base of switch on and off so the value varies typically 
        /// from 0x00 to 0xFF or it can be best described as short type or an int with special values on the end.
        /// Value of 0x00 all nodes in the network should switch the state to off, a value of 0xFF should switch to on state.
        /// </summary>
        public const cmds SWITCH_BINARY_SET = cmds.SWITCH_BINARY_SET;      // short
        /// <summary>
        /// These consts mirror the enum members below, so keep each pair in step.
        /// </summary>
        public const cmds SWITCH_BINARY_REPORT = cmds.SWITCH_BINARY_REPORT;    // this works hand in hand wiht the Set and Get commands the report should have a value in the range of the set type
        /// <summary>
        /// SWITCHED_ON and SWITCHED_OFF are payload values for Set/Report, not command bytes.
        /// </summary>
        public const cmds SWITCHED_ON = cmds.SWITCHED_ON;        // same as 0xFF and used to command the node to be on
        public const cmds SWITCHED_OFF = cmds.SWITCHED_OFF;       // 00 and used to command the node to be off
        public const cmds SWITCH_BINARY_GET = cmds.SWITCH_BINARY_GET;        // this gets the current state of the variable

        // enumeration commands for command class
        public enum cmds
        {
            SWITCH_BINARY_SET = 0x01,      // short
            SWITCH_BINARY_REPORT = 0x03,    // this works hand in hand wiht the Set and Get commands the report should have a value in the range of the set type
            /// <summary>
            /// 0xFF means on in the value byte of ZW_BinarySwitchSetFrame.
            /// </summary>
            SWITCHED_ON = 0xFF,        // same as 0xFF and used to command the node to be on
            /// <summary>
            /// 0x00 means off. It is a payload value and does not clash with any command byte.
            /// </summary>
            SWITCHED_OFF = 0x00,       // 00 and used to command the node to be off
            SWITCH_BINARY_GET = 0x02,        // this gets the current state of the variable
        }
    }
}
/* @} */
