using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class cmdIndicator
       * @brief INDICATOR commands container.
       * 
       * Generated from SDS11804-18_1 ZWave-1 AppCommand ClassSpecification Indicator.pdf revision 1.2
       */
    public class cmdIndicator
    {
        #region AppLayer 7.5.3 INDICATOR, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte INDICATOR_VERSION = 0x01;

        /// <summary>
        /// Indicator set enumeration.
        /// </summary>
        public enum cmds {INDICATOR_SET=(Byte)0x01, INDICATOR_REPORT=(Byte)0x03, INDICATOR_GET=(Byte)0x02 };

        /// <summary>
        /// Sets the indicator state; INDICATOR_GET (0x02) reads it back through INDICATOR_REPORT
        /// (0x03).
        /// </summary>
        public const cmds INDICATOR_SET = cmds.INDICATOR_SET;
        /// <summary>
        /// REPORT is GET plus one, following the same pattern as the other classes here.
        /// </summary>
        public const cmds INDICATOR_REPORT = cmds.INDICATOR_REPORT;
        //!< Respond to INDICATOR_GET
        public const cmds INDICATOR_GET = cmds.INDICATOR_GET;
        //!< Request device report

        #endregion
    }
}
