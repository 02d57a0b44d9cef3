using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class cmdWakeUp
       * @brief WAKE_UP commands container.
       * 
       */
    public class cmdWakeUp
    {
        #region AppLayer 7.15.3 WAKE_UP, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte WAKE_UP_VERSION = 0x01;

        /// <summary>
        /// Wake up set enumeration.
        /// </summary>
        public enum cmds {WAKE_UP_INTERVAL_SET=(Byte)0x04, WAKE_UP_INTERVAL_REPORT=(Byte)0x06, WAKE_UP_NO_MORE_INFORMATION=(Byte)0x08, WAKE_UP_INTERVAL_GET=(Byte)0x05, WAKE_UP_NOTIFICATION=(Byte)0x07 };

        /// <summary>
        /// Values start at 0x04; 0x01 to 0x03 are not defined in this class.
        /// </summary>
        public const cmds WAKE_UP_INTERVAL_SET = cmds.WAKE_UP_INTERVAL_SET;
        //!< Used to change the Wake Up Interval.
        public const cmds WAKE_UP_INTERVAL_REPORT = cmds.WAKE_UP_INTERVAL_REPORT;
        //!< The Wake Up Interval Report Command is used to advertise the current Wake Up Interval.
        public const cmds WAKE_UP_NO_MORE_INFORMATION = cmds.WAKE_UP_NO_MORE_INFORMATION;
        //!< The command tells the Wake Up Notification destination that the battery operating node has finished communication and wants to go back to sleep.
        public const cmds WAKE_UP_INTERVAL_GET = cmds.WAKE_UP_INTERVAL_GET;
        //!< The Wake Up Interval Get Command requests the current Wake Up Interval.
        public const cmds WAKE_UP_NOTIFICATION = cmds.WAKE_UP_NOTIFICATION;
        //!< The Wake Up Notification is sent to notify the advertised destination that the supporting node is awake.

        #endregion
    }
}
