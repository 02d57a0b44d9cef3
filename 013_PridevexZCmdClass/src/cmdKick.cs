using System;

namespace Pridevex.ZCmdClass
{
    /*
           * @class cmdKick
           * @brief Kick NVM Controller to send NIF and TestInfo.
           * 
           */
    public class cmdKick
    {
        #region AppLayer 7.4.3.x Kick Control Class, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte KICK_VERSION = 0x01;

        /// <summary>
        /// Kick set enumeration.
        /// </summary>
        public enum cmds {KICK_REPORT=(Byte)0x04, KICK=(Byte)0x01, KICK_GET=(Byte)0x03, KICK_SET = (Byte)0x02 };

        /// <summary>
        /// KICK_REPORT (0x04) is one above KICK_GET (0x03), matching the GET/REPORT pairing in the
        /// other classes.
        /// </summary>
        public const cmds KICK_REPORT = cmds.KICK_REPORT;
        /// <summary>
        /// KICK (0x01) is distinct from KICK_SET (0x02); the two values must stay different so that
        /// a receiver can tell them apart.
        /// </summary>
        public const cmds KICK = cmds.KICK;
        public const cmds KICK_GET = cmds.KICK_GET; 
        public const cmds KICK_SET = cmds.KICK_SET;

        #endregion
    }
}
