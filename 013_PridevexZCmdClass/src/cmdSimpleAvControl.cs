/*
 * Supplies the byte codes for the SIMPLE_AV_CONTROL command class as two enums, parms for the key
 * or operation carried by a set command and cmds for the command identifiers, plus class-level
 * constants that repeat every enum member. Callers can write cmdSimpleAvControl.AV_COMMAND_MUTE
 * rather than cmdSimpleAvControl.parms.AV_COMMAND_MUTE. Neither enum declares a base type, so both
 * are int-backed despite the (Byte) casts on their values, and a value must be cast to Byte before
 * it goes into a frame.
 */
using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class cmdSimpleAvControl
       * @brief SIMPLE_AV_CONTROL commands container.
       * 
       */
    public class cmdSimpleAvControl
    {
        #region AppLayer 7.4.3 SIMPLE_AV_CONTROL, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte SIMPLE_AV_CONTROL_VERSION = 0x01;

        /// <summary>
        /// SIMPLE_AV_CONTROL_SET parameter enumeration.
        /// </summary>
        public enum parms { AV_COMMAND_MUTE = (Byte)0x01, AV_COMMAND_VOLUME_DOWN = (Byte)0x02, AV_COMMAND_VOLUME_UP = (Byte)0x03, AV_COMMAND_7 = (Byte)0x0D, AV_COMMAND_STOP = (Byte)0x14, AV_COMMAND_SELECT = (Byte)0x24, AV_COMMAND_PLAY = (Byte)0x13, AV_COMMAND_MENU_DOWN = (Byte)0x1f, AV_COMMAND_3 = (Byte)0x09, AV_COMMAND_MENU_LEFT = (Byte)0x20, AV_COMMAND_9 = (Byte)0x0F, AV_COMMAND_LAST_CHANNEL = (Byte)0x10, AV_COMMAND_FAST_FORWARD = (Byte)0x16, AV_COMMAND_PVR_MENU = (Byte)0x1b, AV_KEY_DOWN = (Byte)0x00, AV_COMMAND_0 = (Byte)0x06, AV_COMMAND_INSTANT_REPLAY = (Byte)0x18, AV_COMMAND_6 = (Byte)0x0C, AV_COMMAND_FAVORITE_CHANNEL = (Byte)0x12, AV_COMMAND_MENU_UP = (Byte)0x1e, AV_COMMAND_2 = (Byte)0x08, AV_COMMAND_MENU = (Byte)0x1d, AV_COMMAND_PAGE_UP = (Byte)0x22, AV_COMMAND_EXIT = (Byte)0x25, AV_COMMAND_8 = (Byte)0x0E, AV_COMMAND_PAUSE = (Byte)0x15, AV_COMMAND_AC3 = (Byte)0x1a, AV_COMMAND_MENU_RIGHT = (Byte)0x21, AV_COMMAND_POWER = (Byte)0x27, AV_COMMAND_5 = (Byte)0x0B, AV_COMMAND_PAGE_DOWN = (Byte)0x23, AV_COMMAND_4 = (Byte)0x0A, AV_COMMAND_DISPLAY = (Byte)0x11, AV_COMMAND_REWIND = (Byte)0x17, AV_COMMAND_ENTER_CHANNEL = (Byte)0x28, AV_COMMAND_INPUT = (Byte)0x26, AV_COMMAND_GUIDE = (Byte)0x1c, AV_COMMAND_1 = (Byte)0x07, AV_COMMAND_RECORD = (Byte)0x19 };

        /// <summary>
        /// These aliases follow the enum's declaration order, not numeric order. Because they are
        /// const, their values are compiled into any calling assembly, so a changed code takes
        /// effect there only after that caller is rebuilt.
        /// </summary>
        public const parms AV_COMMAND_MUTE = parms.AV_COMMAND_MUTE;
        public const parms AV_COMMAND_VOLUME_DOWN = parms.AV_COMMAND_VOLUME_DOWN;
        public const parms AV_COMMAND_VOLUME_UP = parms.AV_COMMAND_VOLUME_UP;
        /// <summary>
        /// The digit keys are contiguous: code = 0x06 + digit, so 7 gives 0x06 + 7 = 0x0D, matching
        /// the value here.
        /// </summary>
        public const parms AV_COMMAND_7 = parms.AV_COMMAND_7;
        public const parms AV_COMMAND_STOP = parms.AV_COMMAND_STOP;
        public const parms AV_COMMAND_SELECT = parms.AV_COMMAND_SELECT;
        public const parms AV_COMMAND_PLAY = parms.AV_COMMAND_PLAY;
        public const parms AV_COMMAND_MENU_DOWN = parms.AV_COMMAND_MENU_DOWN;
        public const parms AV_COMMAND_3 = parms.AV_COMMAND_3;
        public const parms AV_COMMAND_MENU_LEFT = parms.AV_COMMAND_MENU_LEFT;
        public const parms AV_COMMAND_9 = parms.AV_COMMAND_9;
        public const parms AV_COMMAND_LAST_CHANNEL = parms.AV_COMMAND_LAST_CHANNEL;
        public const parms AV_COMMAND_FAST_FORWARD = parms.AV_COMMAND_FAST_FORWARD;
        public const parms AV_COMMAND_PVR_MENU = parms.AV_COMMAND_PVR_MENU;
        /// <summary>
        /// AV_KEY_DOWN is the only parms member equal to zero, so an unassigned parms field or
        /// default(parms) reads as AV_KEY_DOWN. No member uses 0x04 or 0x05, so casting either byte
        /// to parms gives a value that has no name.
        /// </summary>
        public const parms AV_KEY_DOWN = parms.AV_KEY_DOWN;
        /// <summary>
        /// AV_COMMAND_0 starts the digit run at 0x06 and AV_COMMAND_9 ends it at 0x0F, which lets a
        /// digit be turned into a code by adding 0x06 and a code in that range be turned back by
        /// subtracting 0x06.
        /// </summary>
        public const parms AV_COMMAND_0 = parms.AV_COMMAND_0;
        public const parms AV_COMMAND_INSTANT_REPLAY = parms.AV_COMMAND_INSTANT_REPLAY;
        public const parms AV_COMMAND_6 = parms.AV_COMMAND_6;
        public const parms AV_COMMAND_FAVORITE_CHANNEL = parms.AV_COMMAND_FAVORITE_CHANNEL;
        public const parms AV_COMMAND_MENU_UP = parms.AV_COMMAND_MENU_UP;
        public const parms AV_COMMAND_2 = parms.AV_COMMAND_2;
        public const parms AV_COMMAND_MENU = parms.AV_COMMAND_MENU;
        public const parms AV_COMMAND_PAGE_UP = parms.AV_COMMAND_PAGE_UP;
        public const parms AV_COMMAND_EXIT = parms.AV_COMMAND_EXIT;
        public const parms AV_COMMAND_8 = parms.AV_COMMAND_8;
        public const parms AV_COMMAND_PAUSE = parms.AV_COMMAND_PAUSE;
        public const parms AV_COMMAND_AC3 = parms.AV_COMMAND_AC3;
        public const parms AV_COMMAND_MENU_RIGHT = parms.AV_COMMAND_MENU_RIGHT;
        public const parms AV_COMMAND_POWER = parms.AV_COMMAND_POWER;
        public const parms AV_COMMAND_5 = parms.AV_COMMAND_5;
        public const parms AV_COMMAND_PAGE_DOWN = parms.AV_COMMAND_PAGE_DOWN;
        public const parms AV_COMMAND_4 = parms.AV_COMMAND_4;
        public const parms AV_COMMAND_DISPLAY = parms.AV_COMMAND_DISPLAY;
        public const parms AV_COMMAND_REWIND = parms.AV_COMMAND_REWIND;
        public const parms AV_COMMAND_ENTER_CHANNEL = parms.AV_COMMAND_ENTER_CHANNEL;
        public const parms AV_COMMAND_INPUT = parms.AV_COMMAND_INPUT;
        public const parms AV_COMMAND_GUIDE = parms.AV_COMMAND_GUIDE;
        public const parms AV_COMMAND_1 = parms.AV_COMMAND_1;
        public const parms AV_COMMAND_RECORD = parms.AV_COMMAND_RECORD;
        /// <summary>
        /// Simple AV Control set enumeration.
        /// </summary>
        public enum cmds {SIMPLE_AV_CONTROL_SUPPORTED_GET=(Byte)0x04, SIMPLE_AV_CONTROL_SET=(Byte)0x01, SIMPLE_AV_CONTROL_REPORT=(Byte)0x03, SIMPLE_AV_CONTROL_SUPPORTED_REPORT=(Byte)0x05, SIMPLE_AV_CONTROL_GET=(Byte)0x02 };

        /// <summary>
        /// The command identifiers form a separate int-backed enum with values 0x01 to 0x05. A code
        /// from parms and a command from cmds can hold the same number, for example 0x01 for both
        /// AV_COMMAND_MUTE and SIMPLE_AV_CONTROL_SET, so the enum type decides which meaning a byte
        /// has.
        /// </summary>
        public const cmds SIMPLE_AV_CONTROL_SUPPORTED_GET = cmds.SIMPLE_AV_CONTROL_SUPPORTED_GET;
        //!< This command is used to request a bitmap (supported operation report) from a node
        public const cmds SIMPLE_AV_CONTROL_SET = cmds.SIMPLE_AV_CONTROL_SET;
        //!< This command is used to operate a node
        public const cmds SIMPLE_AV_CONTROL_REPORT = cmds.SIMPLE_AV_CONTROL_REPORT;
        //!< This command is sent as an answer to a simple AV control get command
        public const cmds SIMPLE_AV_CONTROL_SUPPORTED_REPORT = cmds.SIMPLE_AV_CONTROL_SUPPORTED_REPORT;
        //!< This command is sent as an answer to a "simple AV control supported get" command
        public const cmds SIMPLE_AV_CONTROL_GET = cmds.SIMPLE_AV_CONTROL_GET;
        //!< This command is used to request the status report of a node

    #endregion
    }
}
