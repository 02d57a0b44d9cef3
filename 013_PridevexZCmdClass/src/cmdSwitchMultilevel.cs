namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// 
    ///simple command class, This provides a common and simple interface across all command classes, 
    ///e.g. reporting on/off status so the GET SET and REPORT commands are available in this command class
    /// </summary>
    public class cmdSwitchMultilevel
    {
        /// <summary>
        /// This is the command class version
        /// </summary>
        public const byte SWITCH_MULTILEVEL_VERSION_V2 = 0x02;

        // commands for cmdSwitchMultilevel command class

        /// <summary>
        /// You can set the values on base of switch on and off so the value varies typically 
        /// from 0x00 to 0xFF or it can be best described as short type or an int with special values on the end.
        /// Value of 0x00 all nodes in the network should switch the state to off, a value of 0xFF should switch to on state.
        /// </summary>
        public const cmds SWITCH_MULTILEVEL_START_LEVEL_CHANGE = cmds.SWITCH_MULTILEVEL_START_LEVEL_CHANGE;
        public const cmds SWITCH_MULTILEVEL_SET = cmds.SWITCH_MULTILEVEL_SET;
        public const cmds SWITCH_MULTILEVEL_REPORT = cmds.SWITCH_MULTILEVEL_REPORT;         // this works hand in hand wiht the Set and Get commands the report should have a value in the range of the set type
        /// <summary>
        /// DOWN_BIT is a bit mask for the Start Level Change byte, not a command.
        /// </summary>
        public const cmds SWITCH_MULTILEVEL_DOWN_BIT = cmds.SWITCH_MULTILEVEL_DOWN_BIT;        // 1 changes direction down       
        public const cmds SWITCH_MULTILEVEL_STOP_LEVEL_CHANGE = cmds.SWITCH_MULTILEVEL_STOP_LEVEL_CHANGE;
        public const cmds SWITCH_MULTILEVEL_GET = cmds.SWITCH_MULTILEVEL_GET;
        /// <summary>
        /// This is a mask of bits 6 and 7 (0xC0) on the direction byte, not a command code.
        /// </summary>
        public const cmds SWITCH_MULTILEVEL_LEVEL_CHANGE_MASK = cmds.SWITCH_MULTILEVEL_LEVEL_CHANGE_MASK;

        // enumeration commands for command class
        public enum cmds
        {
            SWITCH_MULTILEVEL_START_LEVEL_CHANGE = 0x04,
            SWITCH_MULTILEVEL_SET = 0x01,
            SWITCH_MULTILEVEL_REPORT = 0x03,         // this works hand in hand wiht the Set and Get commands the report should have a value in the range of the set type
            /// <summary>
            /// Bit 6 of the dir byte passed to ZW_MultilevelSwitchStartChangeFrame; setting it
            /// changes direction downward.
            /// </summary>
            SWITCH_MULTILEVEL_DOWN_BIT = 0x40,        // 1 changes direction down       
            SWITCH_MULTILEVEL_STOP_LEVEL_CHANGE = 0x05,
            SWITCH_MULTILEVEL_GET = 0x02,
            /// <summary>
            /// Bits 6 and 7 together. AND the dir byte with 0xC0 to extract the direction field.
            /// </summary>
            SWITCH_MULTILEVEL_LEVEL_CHANGE_MASK = 0xC0,
        }
    }
}
