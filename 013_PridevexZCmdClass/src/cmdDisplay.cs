using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class cmdDisplay
       * @brief DISPLAY commands container.
       * 
       */
    public class cmdDisplay
    {
        #region AppLayer 7.17.3 DISPLAY, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte DISPLAY_VERSION = 0x01;

        /// <summary>
        /// Display set enumeration.
        /// </summary>
        public enum cmds { DISPLAY_SET = (Byte)0x01, DISPLAY_SUPPORTED_REPORT = (Byte)0x03, DISPLAY_SUPPORTED_GET = (Byte)0x02 }

        /// <summary>
        /// DISPLAY_SUPPORTED_GET is 0x02 and DISPLAY_SUPPORTED_REPORT is 0x03, the slots that other
        /// classes use for plain GET and REPORT; this class has no plain GET.
        /// </summary>
        public const cmds DISPLAY_SET = cmds.DISPLAY_SET;
        //!< This command is sent to write text in dot-matrix display.
        public const cmds DISPLAY_SUPPORTED_REPORT = cmds.DISPLAY_SUPPORTED_REPORT;
		//!< The Display Supported Report advertises the supported dot-matrix displays.
		public const cmds DISPLAY_SUPPORTED_GET = cmds.DISPLAY_SUPPORTED_GET;
		//!< The Display Supported Get Command can be used to request a report of the supported dot-matrix displays in the supporting node.

    #endregion
    }
}
