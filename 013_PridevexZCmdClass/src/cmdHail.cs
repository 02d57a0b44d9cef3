using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class cmdHail
       * @brief HAIL commands container.
       * 
       */
    public class cmdHail
    {
        #region AppLayer 7.15.3 HAIL, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte HAIL_VERSION = 0x01;

        /// <summary>
        /// Hail enumeration.
        /// </summary>
        public enum cmds { HAIL = (Byte)0x01 };

        /// <summary>
        /// HAIL (0x01) is the only command in this class; no reply command is defined.
        /// </summary>
        public const cmds HAIL = cmds.HAIL;
        #endregion
    }
}
