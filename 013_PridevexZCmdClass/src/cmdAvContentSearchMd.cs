using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class cmdAvContentSearchMd
       * @brief AV_CONTENT_SEARCH_MD commands container.
       * 
       */
    public class cmdAvContentSearchMd
    {
        #region AppLayer 7.xx AV_CONTENT_SEARCH_MD, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte AV_CONTENT_SEARCH_MD_VERSION = 0x01;

        /// <summary>
        /// AV Content Search MD set enumeration.
        /// </summary>
        public enum cmds { AV_CONTENT_SEARCH_MD_REPORT = (Byte)0x03, AV_CONTENT_SEARCH_MD_GET = (Byte)0x02 }

        /// <summary>
        /// Only GET (0x02) and REPORT (0x03) are defined; 0x01 is unused.
        /// </summary>
        public const cmds AV_CONTENT_SEARCH_MD_REPORT = cmds.AV_CONTENT_SEARCH_MD_REPORT;
		//!< The report is sent with all the available information based on the local search metadata policy.
		public const cmds AV_CONTENT_SEARCH_MD_GET = cmds.AV_CONTENT_SEARCH_MD_GET;
		//!< This command is used to request all metadata under the current search criteria.

    #endregion
    }
}
