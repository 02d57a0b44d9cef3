using System;
namespace Pridevex.ZCmdClass
{
	/*
		 * @class cmdBattery
		 * @brief BATTERY commands container.
		 * 
		 * Generated from DS60005 rev 1.2.
		 */
    public class cmdBattery
    {
        #region AppLayer 7.3.3 BATTERY Command Class, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte BATTERY_VERSION = 0x01;
        /// <summary>
        /// Battery set enumeration.
        /// </summary>
        public enum cmds { BATTERY_REPORT = (Byte)0x03, BATTERY_GET = (Byte)0x02 }
        /// <summary>
        /// BATTERY_REPORT (0x03) answers BATTERY_GET (0x02); this class has no SET command, so 0x01
        /// is unused.
        /// </summary>
        public const cmds BATTERY_REPORT = cmds.BATTERY_REPORT;
        public const cmds BATTERY_GET = cmds.BATTERY_GET;

        #endregion
    }
}
