using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class cmdAvRendererStatus
       * @brief AV_RENDERER_STATUS commands container.
       * 
       */
    public class cmdAvRendererStatus
    {
        #region AppLayer 7.15.3 AV_RENDERER_STATUS, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte AV_RENDERER_STATUS_VERSION = 0x01;

        /// <summary>
        /// AV Renderer Status set enumeration.
        /// </summary>
        public enum cmds { AV_RENDERER_STATUS_REPORT = (Byte)0x03, AV_RENDERER_STATUS_GET = (Byte)0x02 }

        /// <summary>
        /// AV_RENDERER_STATUS_REPORT (0x03) may arrive without a prior GET, so a receiver should
        /// not assume each report matches a request it sent.
        /// </summary>
        public const cmds AV_RENDERER_STATUS_REPORT = cmds.AV_RENDERER_STATUS_REPORT; 
        //!< The report is sent when requested with AV_RENDERER_STATUS_GET or triggered by other events.
        public const cmds AV_RENDERER_STATUS_GET = cmds.AV_RENDERER_STATUS_GET;
		//!< Report is sent as the response to this command (AV_RENDERER_STATUS_REPORT), or triggered by events.

    #endregion
    }
}
