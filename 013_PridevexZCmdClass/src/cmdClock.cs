using System;
namespace Pridevex.ZCmdClass
{

	/*
		 * @class cmdClock
		 * @brief CLOCK commands container.
		 */
    public class cmdClock
    {
        #region AppLayer 7.3.3 CLOCK, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte CLOCK_VERSION = 0x01;

        /// <summary>
        /// Clock set enumeration.
        /// </summary>
    	public enum cmds {CLOCK_HOUR_MASK = (Byte) 0x1F, CLOCK_WEEKDAY_MASK = (Byte) 0xE0, CLOCK_SET=(Byte)0x04, CLOCK_REPORT=(Byte)0x06, CLOCK_GET=(Byte)0x05};

		// Clock specific.
		// Hour, 1 Byte.
		public const cmds CLOCK_HOUR_MASK = cmds.CLOCK_HOUR_MASK;
		//!< CLOCK_HOUR_MASK. 
        //!< \link: cmds.CLOCK_HOUR_MASK
		public const cmds CLOCK_WEEKDAY_MASK = cmds.CLOCK_WEEKDAY_MASK;
		//!< CLOCK_WEEKDAY_MASK.
		public const cmds CLOCK_SET = cmds.CLOCK_SET;
		//!< Set clock time.
		public const cmds CLOCK_REPORT = cmds.CLOCK_REPORT;
		//!< Clock time report.
		public const cmds CLOCK_GET = cmds.CLOCK_GET;
		//!< Get clock time.

        #endregion
    }
}
