using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class SCREEN ATTRIBUTES
       * @brief Screen attributes commands container.
       * 
       */
    public class cmdScreenAttributes
    {
        #region AppLayer 7.4.5 Screen attributes Command Class, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte SCREEN_ATTRIBUTES_VERSION = 0x01;

        /// <summary>
        /// Screen attributes set enumeration.
        /// </summary>
        public enum cmds {SCREEN_ATTRIBUTES_GET=(Byte)0x01, SCREEN_ATTRIBUTES_REPORT=(Byte)0x02 };

        /// <summary>
        /// GET is 0x01 and REPORT is 0x02, the same values as in cmdScreenMd, so the class must be
        /// checked before a value is read.
        /// </summary>
        public const cmds SCREEN_ATTRIBUTES_GET = cmds.SCREEN_ATTRIBUTES_GET;
        /// <summary>
        /// SCREEN_ATTRIBUTES_REPORT is sent in reply to SCREEN_ATTRIBUTES_GET.
        /// </summary>
        public const cmds SCREEN_ATTRIBUTES_REPORT = cmds.SCREEN_ATTRIBUTES_REPORT;
        //!< Respond to SCREEN_ATTRIBUTES_GET
       #endregion
    }
}
