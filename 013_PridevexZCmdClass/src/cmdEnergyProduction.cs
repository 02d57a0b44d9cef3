using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class cmdEnergyProduction
       * @brief ENERGY_PRODUCTION commands container.
       * 
       */
    public class cmdEnergyProduction
    {
        #region AppLayer 7.15.3 ENERGY_PRODUCTION, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte ENERGY_PRODUCTION_VERSION = 0x01;

        /// <summary>
        /// Only GET (0x02) and REPORT (0x03) are defined; 0x01 is not used. The XML summary below
        /// describes this enum.
        /// </summary>
        public enum cmds { ENERGY_PRODUCTION_REPORT = (Byte)0x03, ENERGY_PRODUCTION_GET = (Byte)0x02 }
        /// <summary>
        /// Energy production set enumeration.
        /// </summary>
        public const cmds ENERGY_PRODUCTION_REPORT = cmds.ENERGY_PRODUCTION_REPORT;
		//!< The Energy Production Report advertises the current Energy value.
		public const cmds ENERGY_PRODUCTION_GET = cmds.ENERGY_PRODUCTION_GET;
		//!< The Energy Production Get Command is used to request the Energy value from the supporting (ESI) node.

    #endregion
    }
}
