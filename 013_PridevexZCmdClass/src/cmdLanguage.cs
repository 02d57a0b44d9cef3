using System;
namespace Pridevex.ZCmdClass
{
	/*
		 * @class cmdLanguage
		 * @brief LANGUAGE commands container.
		 */
    public class cmdLanguage
    {
        #region AppLayer 7.4.3 LANGUAGE, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte LANGUAGE_VERSION = 0x01;

        /// <summary>
        /// Language set enumeration.
        /// </summary>
    	public enum cmds {LANGUAGE_SET=(Byte)0x01, LANGUAGE_REPORT=(Byte)0x03, LANGUAGE_GET=(Byte)0x02};

		/// <summary>
		/// The usual SET 0x01, GET 0x02, REPORT 0x03 layout, with each constant aliasing the enum
		/// member of the same name.
		/// </summary>
		public const cmds LANGUAGE_SET = cmds.LANGUAGE_SET;
		//!< Language set message command ID number.
		public const cmds LANGUAGE_REPORT = cmds.LANGUAGE_REPORT;
		//!< Language report message command ID number.
		public const cmds LANGUAGE_GET = cmds.LANGUAGE_GET;
		//!< Language get message command ID number.

        #endregion
    }
}
