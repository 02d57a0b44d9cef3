using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class cmdAvContentDirectoryMd
       * @brief AV_CONTENT_DIRECTORY_MD commands container.
       * 
       */
    public class cmdAvContentDirectoryMd
    {
        #region AppLayer 7.15.3 AV_CONTENT_DIRECTORY_MD, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte AV_CONTENT_DIRECTORY_MD_VERSION = 0x01;

        /// <summary>
        /// AV Content Directory MD set enumeration.
        /// </summary>
        public enum cmds { AV_MATCH_ITEM_TO_RENDERER_MD_GET = (Byte)0x04, AV_CONTENT_BROWSE_MEDIA_MD_REPORT = (Byte)0x03, AV_MATCH_ITEM_TO_RENDERER_MD_REPORT = (Byte)0x05, AV_CONTENT_BROWSE_MEDIA_MD_GET = (Byte)0x02 }

        /// <summary>
        /// This class has two GET/REPORT pairs: content browse at 0x02 and 0x03, and match item to
        /// renderer at 0x04 and 0x05. 0x01 is unused.
        /// </summary>
        public const cmds AV_MATCH_ITEM_TO_RENDERER_MD_GET = cmds.AV_MATCH_ITEM_TO_RENDERER_MD_GET;
		//!< This command is used to request information about the media object selected for consumption.
		public const cmds AV_CONTENT_BROWSE_MEDIA_MD_REPORT = cmds.AV_CONTENT_BROWSE_MEDIA_MD_REPORT;
		//!< The report is sent with all the available information based on the user policy.
		public const cmds AV_MATCH_ITEM_TO_RENDERER_MD_REPORT = cmds.AV_MATCH_ITEM_TO_RENDERER_MD_REPORT;
		//!< The report is sent with all the available information based on the user policy.
		public const cmds AV_CONTENT_BROWSE_MEDIA_MD_GET = cmds.AV_CONTENT_BROWSE_MEDIA_MD_GET;
		//!< This command is used to request information about the item at a specific index.

    #endregion
    }
}
