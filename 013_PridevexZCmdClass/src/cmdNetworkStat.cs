using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class cmdNetworkStat
       * @brief NETWORK_STAT commands container.
       * 
       */
    public class cmdNetworkStat
    {
        #region AppLayer 7.15.3 Network-Stat, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte NETWORK_STAT_VERSION = 0x01;

        /// <summary>
        /// Network stat set enumeration.
        /// </summary>
        public enum cmds { NETWORK_STAT_SET = (Byte)0x01, NETWORK_STAT_REPORT = (Byte)0x03, NETWORK_STAT_GET = (Byte)0x02 }

        /// <summary>
        /// The usual SET 0x01, GET 0x02, REPORT 0x03 layout; SET writes the state that GET later
        /// reads back.
        /// </summary>
        public const cmds NETWORK_STAT_SET = cmds.NETWORK_STAT_SET;
		//!< Set the last known Network-State, i.e. the last Network-State before going to sleep.
		public const cmds NETWORK_STAT_REPORT = cmds.NETWORK_STAT_REPORT;
		//!< The Network Stat Report Command is used to report the last known Network-State.
		public const cmds NETWORK_STAT_GET = cmds.NETWORK_STAT_GET;
		//!< The Network Stat Get Command is used to request the last known Network-State.

        #endregion
    }
}
