using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class cmdTimeParameters
       * @brief TIME_PARAMETERS commands container.
       * 
       */
    public class cmdTimeParameters
    {
        #region AppLayer 7.4.3 TIME_PARAMETERS, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte TIME_PARAMETERS_VERSION = 0x01;

        /// <summary>
        /// Time parameters set enumeration.
        /// </summary>
        public enum cmds {TIME_PARAMETERS_SET=(Byte)0x01, TIME_PARAMETERS_REPORT=(Byte)0x03, TIME_PARAMETERS_GET=(Byte)0x02 };

        /// <summary>
        /// The usual SET 0x01, GET 0x02, REPORT 0x03 layout; TIME_PARAMETERS_REPORT (0x03) answers
        /// TIME_PARAMETERS_GET (0x02).
        /// </summary>
        public const cmds TIME_PARAMETERS_SET = cmds.TIME_PARAMETERS_SET;
        //!< This command is sent to set the current date in a receiving node.
        public const cmds TIME_PARAMETERS_REPORT = cmds.TIME_PARAMETERS_REPORT;
        //!< This command is sent out as a response for the "TIME_PARAMETERS_GET"-command.
        public const cmds TIME_PARAMETERS_GET = cmds.TIME_PARAMETERS_GET;
        //!< This command requests to get the current date.

        #endregion
    }
}
