namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// 
    ///simple command class, This provides a common and simple interface across all command classes, 
    ///e.g. reporting on/off status so the GET SET and REPORT commands are available in this command class
    /// </summary>
    public class cmdSwitchToggleMultilevel
    {
        /// <summary>
        /// This is the command class version
        /// </summary>
        public const byte SWITCH_TOGGLE_MULTILEVEL_VERSION = 0x01;

        // commands for cmdSwitchToggleMultilevel command class

        /// <summary>
        /// You can set the values on base of switch on and off so the value varies typically 
        /// from 0x00 to 0xFF or it can be best described as short type or an int with special values on the end.
        /// Value of 0x00 all nodes in the network should switch the state to off, a value of 0xFF should switch to on state.
        /// </summary>
        public const cmds SWITCH_TOGGLE_MULTILEVEL_START_LEVEL_CHANGE = cmds.SWITCH_TOGGLE_MULTILEVEL_START_LEVEL_CHANGE;
        /// <summary>
        /// Keep these consts in step with the enum members below.
        /// </summary>
        public const cmds SWITCH_TOGGLE_MULTILEVEL_SET = cmds.SWITCH_TOGGLE_MULTILEVEL_SET;    // short
        public const cmds SWITCH_TOGGLE_MULTILEVEL_REPORT = cmds.SWITCH_TOGGLE_MULTILEVEL_REPORT;   // this works hand in hand wiht the Set and Get commands the report should have a value in the range of the set type
        public const cmds SWITCH_TOGGLE_MULTILEVEL_STOP_LEVEL_CHANGE = cmds.SWITCH_TOGGLE_MULTILEVEL_STOP_LEVEL_CHANGE;
        public const cmds SWITCH_TOGGLE_MULTILEVEL_GET = cmds.SWITCH_TOGGLE_MULTILEVEL_GET;

        // enumeration commands for command class
        public enum cmds
        {
            /// <summary>
            /// Start and stop level change are 0x04 and 0x05, the same as in cmdSwitchMultilevel.
            /// </summary>
            SWITCH_TOGGLE_MULTILEVEL_START_LEVEL_CHANGE = 0x04,
            SWITCH_TOGGLE_MULTILEVEL_SET = 0x01,    // short
            SWITCH_TOGGLE_MULTILEVEL_REPORT = 0x03,   // this works hand in hand wiht the Set and Get commands the report should have a value in the range of the set type
            SWITCH_TOGGLE_MULTILEVEL_STOP_LEVEL_CHANGE = 0x05,
            SWITCH_TOGGLE_MULTILEVEL_GET = 0x02,
        }
    }
}
