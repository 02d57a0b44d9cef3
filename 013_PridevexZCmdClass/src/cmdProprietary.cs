using System;

namespace Pridevex.ZCmdClass
{
	/*
		 * @class cmdProprietary
		 * @brief PROPRIETARY commands container.
		 * 
		 * Generated from SDS11804-18_1 ZWave-1 AppCommand ClassSpecification Proprietary.pdf revision 1.1
		 */
    public class cmdProprietary
    {
        #region AppLayer 7.4.3 PROPRIETARY, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte PROPRIETARY_VERSION = 0x01;

        /// <summary>
        /// The usual SET 0x01, GET 0x02, REPORT 0x03 layout; the XML summary below describes this
        /// enum even though it sits after it.
        /// </summary>
        public enum cmds { PROPRIETARY_SET = (Byte) 0x01, PROPRIETARY_REPORT = (Byte) 0x03, PROPRIETARY_GET = (Byte) 0x02 }
		/// <summary>
		/// Proprietary set enumeration.
		/// </summary>
		public const cmds PROPRIETARY_SET=cmds.PROPRIETARY_SET;
		/// <summary>
		/// REPORT (0x03) answers PROPRIETARY_GET (0x02).
		/// </summary>
		public const cmds PROPRIETARY_REPORT = cmds.PROPRIETARY_REPORT;
		/// <summary>
		/// GET requests a PROPRIETARY_REPORT from the target node.
		/// </summary>
		public const cmds PROPRIETARY_GET = cmds.PROPRIETARY_GET;

		#endregion
    }
}
