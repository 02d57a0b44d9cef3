using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class cmdTime
       * @brief TIME commands container.
       * 
       */
    public class cmdTime
    {
        #region AppLayer 7.4.3 TIME, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte TIME_VERSION = 0x01;

        /// <summary>
        /// Time enumeration.
        /// </summary>
        public enum cmds {TIME_GET=(Byte)0x01, TIME_REPORT=(Byte)0x02 };

        /// <summary>
        /// Unlike most classes here, TIME_GET is 0x01 and TIME_REPORT is 0x02, so the GET/REPORT
        /// values cannot be copied over from the other classes.
        /// </summary>
        public const cmds TIME_GET = cmds.TIME_GET;
        //!< This command requests to get the current date and time.
        public const cmds TIME_REPORT = cmds.TIME_REPORT;
        //!< This command is sent out as a response for the "TIME_GET"-command.

        #endregion
    }
}
