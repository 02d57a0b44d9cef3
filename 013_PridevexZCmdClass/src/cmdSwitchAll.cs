namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// 
    ///simple command class, This provides a common and simple interface across all command classes, 
    ///e.g. reporting on/off status so the GET SET and REPORT commands are available in this command class
    /// </summary>
    public class cmdSwitchAll
    {
        /// <summary>
        /// This is the command class version
        /// </summary>
        public const byte SWITCH_ALL_VERSION = 1;

        // commands for cmdSwitchAll command class

        /// <summary>
        /// Youc an set the values on base of switch on and off so the value varies typically 
        /// from 0x00 to 0xFF or it can be best described as short type or an int with special values on the end.
        /// Value of 0x00 all nodes in the network should switch the state to off, a value of 0xFF should switch to on state.
        /// </summary>
        public const cmds SWITCH_ALL_ON = cmds.SWITCH_ALL_ON;         // used to command the node to be on
        public const cmds SWITCH_ALL_SET = cmds.SWITCH_ALL_SET;        // short
        public const cmds SWITCH_ALL_REPORT = cmds.SWITCH_ALL_REPORT;      // this works hand in hand wiht the Set and Get commands the report should have a value in the range of the set type
        /// <summary>
        /// ENABLE_ON_OFF and EXCLUDE_ON_OFF are mode values for the Set payload. Their values 0xFF
        /// and 0x00 are not command bytes.
        /// </summary>
        public const cmds SWITCH_ALL_ENABLE_ON_OFF = cmds.SWITCH_ALL_ENABLE_ON_OFF; // this is for getting/setting whether the node will react to ON/OFF messages.
        public const cmds SWITCH_ALL_OFF = cmds.SWITCH_ALL_OFF;        // used to command the node to be off       
        public const cmds SWITCH_ALL_GET = cmds.SWITCH_ALL_GET;        // this gets the current state of the variable
        public const cmds SWITCH_ALL_EXCLUDE_ON_OFF = cmds.SWITCH_ALL_EXCLUDE_ON_OFF; // this is for getting/setting whether the node will react to ON/OFF messages.

        // enumerated commands for command class
        public enum cmds
        {
            /// <summary>
            /// The On and Off commands are 0x04 and 0x05, matching ZW_AllSwitchOnFrame and
            /// ZW_AllSwitchOffFrame.
            /// </summary>
            SWITCH_ALL_ON = 0x04,         // used to command the node to be on
            SWITCH_ALL_SET = 0x01,        // short
            SWITCH_ALL_REPORT = 0x03,      // this works hand in hand wiht the Set and Get commands the report should have a value in the range of the set type
            /// <summary>
            /// A payload value meaning the node reacts to All On/All Off.
            /// </summary>
            SWITCH_ALL_ENABLE_ON_OFF = 0xFF, // this is for getting/setting whether the node will react to ON/OFF messages.
            SWITCH_ALL_OFF = 0x05,        // used to command the node to be off       
            SWITCH_ALL_GET = 0x02,        // this gets the current state of the variable
            /// <summary>
            /// A payload value meaning the node ignores All On/All Off.
            /// </summary>
            SWITCH_ALL_EXCLUDE_ON_OFF = 0x00, // this is for getting/setting whether the node will react to ON/OFF messages.
        }
    }
}
