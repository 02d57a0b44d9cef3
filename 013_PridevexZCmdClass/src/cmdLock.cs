using System;

namespace Pridevex.ZCmdClass
{
	/*
		 * @class cmdLock
		 * @brief LOCK commands container.
		 * 
		 * Generated from SDS11846_ZWave_Application_Command_Class_Specification.pdf revision 1.3.
		 */
    public class cmdLock
    {
#region AppLayer 7.3.3 LOCK Command Class, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte LOCK_VERSION = 0x01;

        /// <summary>
        /// Lock set enumeration.
        /// The locking motor is powered on to turn the lock 
        /// mechanism completely off (0x0) or completely on (0x1). 
        /// Lock locked = 0x01, unlocked = 0x00
        /// </summary>
        public enum cmds {LOCK_SET=(Byte)0x01, LOCK_OFF=(Byte)0x00, LOCK_REPORT=(Byte)0x03, LOCK_GET=(Byte)0x02 };

        /// <summary>
        /// Each constant mirrors an enum member of the same name, so callers can write
        /// cmdLock.LOCK_SET instead of cmdLock.cmds.LOCK_SET. LOCK_OFF shares the enum with the
        /// command IDs but holds 0x00, a state value, so it must never be sent in the command
        /// position.
        /// </summary>
        public const cmds LOCK_SET = cmds.LOCK_SET;
        //!< The locking motor is powered on to turn the lock mechanism completely off (0x0) or completely on (0x1).
        public const cmds LOCK_OFF = cmds.LOCK_OFF;
        /// <summary>
        /// LOCK_REPORT (0x03) is listed before LOCK_GET (0x02); the order of the declarations has
        /// no effect, because every member sets its own value.
        /// </summary>
        public const cmds LOCK_REPORT = cmds.LOCK_REPORT; 
        //!< Sent as a report to a LOCK_GET command.
        public const cmds LOCK_GET = cmds.LOCK_GET;
        //!< Test current lock state.

#endregion
    }
}
