namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// 
    ///simple command class, This provides a common and simple interface across all command classes, 
    ///e.g. reporting on/off status so the GET SET and REPORT commands are available in this command class
    /// </summary>
    public class cmdSwitchToggleBinary
    {
        /// <summary>
        /// This is the command class version
        /// </summary>
        public const byte SWITCH_TOGGLE_BINARY_VERSION = 0x01;
        // commands for cmdSwitchToggleBinary command class

        /// <summary>
        /// You can set the values on base of switch on and off so the value varies typically 
        /// from 0x00 to 0xFF or it can be best described as short type or an int with special values on the end.
        /// Value of 0x00 all nodes in the network should switch the state to off, a value of 0xFF should switch to on state.
        /// </summary>
        public const cmds SWITCH_TOGGLE_BINARY_SET = cmds.SWITCH_TOGGLE_BINARY_SET;
        /// <summary>
        /// Keep these consts in step with the enum members below.
        /// </summary>
        public const cmds SWITCH_TOGGLE_BINARY_REPORT = cmds.SWITCH_TOGGLE_BINARY_REPORT;         // this works hand in hand wiht the Set and Get commands the report should have a value in the range of the set type
        public const cmds SWITCH_TOGGLE_BINARY_GET = cmds.SWITCH_TOGGLE_BINARY_GET;

        // enumeration commands for command class 
        public enum cmds
        {
            /// <summary>
            /// Set, Get and Report use the same 0x01–0x03 numbering as the other switch classes.
            /// </summary>
            SWITCH_TOGGLE_BINARY_SET = 0x01,
            SWITCH_TOGGLE_BINARY_REPORT = 0x03,         // this works hand in hand wiht the Set and Get commands the report should have a value in the range of the set type
            SWITCH_TOGGLE_BINARY_GET = 0x02,
        }
    }
}
