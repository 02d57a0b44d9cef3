using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class SCREEN MD
       * @brief Screen metadata commands container.
       * 
       */
    public class cmdScreenMd
    {
        #region AppLayer 7.x Screen metadata Command Class, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte SCREEN_MD_VERSION = 0x01;

        /// <summary>
        /// Screen metadata set enumeration.
        /// </summary>
        public enum cmds {SCREEN_MD_GET=(Byte)0x01, SCREEN_MD_REPORT=(Byte)0x02 };

        /// <summary>
        /// Unlike the usual layout, GET is 0x01 and REPORT is 0x02, the same as in
        /// cmdScreenAttributes.
        /// </summary>
        public const cmds SCREEN_MD_GET = cmds.SCREEN_MD_GET;
        public const cmds SCREEN_MD_REPORT = cmds.SCREEN_MD_REPORT;
        //!< Respond to SCREEN_MD_GET
       #endregion
    }
}
