/*
 * Gives names to the one-byte command numbers of one command class, together with its version
 * number. The nested cmds enum holds the values. Each public const above it repeats one enum
 * member at class level, so callers can write cmdChimneyFan.CHIMNEY_FAN_MODE_SET instead of
 * cmdChimneyFan.cmds.CHIMNEY_FAN_MODE_SET. The 40 members fill 0x01 to 0x28 with no gap and no
 * repeat, in groups of SET, GET and REPORT at n, n + 1 and n + 2, with DEFAULT_SET alone at the
 * end. The class holds no state and has no methods.
 */
using System;

namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// CC for CHIMNEY_FAN_CMD_CLASS
    /// </summary>  
    public class cmdChimneyFan
    {
        /// <summary>
        /// Version of CHIMNEY_FAN CC
        /// </summary>        
        public const byte CHIMNEY_FAN_VERSION = 1;  

        /// <summary>
        /// Each alias is a compile-time constant of type cmds, not byte, so it compares directly
        /// with any cmds value. Putting it into a byte buffer needs a cast:
        /// (byte)CHIMNEY_FAN_ALARM_TEMP_SET gives 0x0D. Because it is const, the value is copied
        /// into every assembly that uses it, so a changed number reaches other assemblies only when
        /// they are rebuilt.
        /// </summary>
        public const cmds CHIMNEY_FAN_ALARM_TEMP_SET = cmds.CHIMNEY_FAN_ALARM_TEMP_SET;
        /// <summary>
        /// STOP_TIME forms the triple 0x13 (SET), 0x14 (GET) and 0x15 (REPORT). In this class the
        /// REPORT that pairs with a GET is always the GET value plus one.
        /// </summary>
        public const cmds CHIMNEY_FAN_STOP_TIME_GET = cmds.CHIMNEY_FAN_STOP_TIME_GET;
        /// <summary>
        /// ALARM_STATUS is the triple 0x22, 0x23 and 0x24. Its REPORT appears here before its SET
        /// and GET because these aliases, like the enum members, are declared in no numeric order,
        /// and with explicit values the order has no effect.
        /// </summary>
        public const cmds CHIMNEY_FAN_ALARM_STATUS_REPORT = cmds.CHIMNEY_FAN_ALARM_STATUS_REPORT;
        public const cmds CHIMNEY_FAN_STOP_TIME_SET = cmds.CHIMNEY_FAN_STOP_TIME_SET;
        /// <summary>
        /// ALARM_LOG takes 0x1F, 0x20 and 0x21, so the groups do not align to any bit boundary.
        /// Masking cannot find a group: 0x1F &amp; 0xF0 is 0x10, but 0x20 &amp; 0xF0 is 0x20.
        /// </summary>
        public const cmds CHIMNEY_FAN_ALARM_LOG_SET = cmds.CHIMNEY_FAN_ALARM_LOG_SET;
        public const cmds CHIMNEY_FAN_START_TEMP_REPORT = cmds.CHIMNEY_FAN_START_TEMP_REPORT;
        public const cmds CHIMNEY_FAN_ALARM_LOG_GET = cmds.CHIMNEY_FAN_ALARM_LOG_GET;
        /// <summary>
        /// SPEED is 0x04 to 0x06, directly after STATE at 0x01 to 0x03. (value - 1) / 3 gives a
        /// command's group index and (value - 1) % 3 gives 0 for SET, 1 for GET and 2 for REPORT.
        /// For MODE_REPORT, 0x18 is 24, 23 / 3 = 7 (the eighth group) and 23 % 3 = 2.
        /// </summary>
        public const cmds CHIMNEY_FAN_SPEED_SET = cmds.CHIMNEY_FAN_SPEED_SET;
        public const cmds CHIMNEY_FAN_ALARM_TEMP_REPORT = cmds.CHIMNEY_FAN_ALARM_TEMP_REPORT;
        /// <summary>
        /// BOOST_TIME is the triple 0x10, 0x11 and 0x12, the sixth group under the index arithmetic
        /// above.
        /// </summary>
        public const cmds CHIMNEY_FAN_BOOST_TIME_SET = cmds.CHIMNEY_FAN_BOOST_TIME_SET;
        public const cmds CHIMNEY_FAN_MODE_SET = cmds.CHIMNEY_FAN_MODE_SET;
        public const cmds CHIMNEY_FAN_SETUP_REPORT = cmds.CHIMNEY_FAN_SETUP_REPORT;
        /// <summary>
        /// STATE_SET, at 0x01, is the lowest member, and no member is 0x00. A zero byte cast to
        /// cmds therefore matches no name, and Enum.IsDefined(typeof(cmds), value) returns false
        /// for it.
        /// </summary>
        public const cmds CHIMNEY_FAN_STATE_SET = cmds.CHIMNEY_FAN_STATE_SET;
        public const cmds CHIMNEY_FAN_SPEED_REPORT = cmds.CHIMNEY_FAN_SPEED_REPORT;
        public const cmds CHIMNEY_FAN_MODE_REPORT = cmds.CHIMNEY_FAN_MODE_REPORT;
        public const cmds CHIMNEY_FAN_STOP_TEMP_REPORT = cmds.CHIMNEY_FAN_STOP_TEMP_REPORT;
        public const cmds CHIMNEY_FAN_BOOST_TIME_REPORT = cmds.CHIMNEY_FAN_BOOST_TIME_REPORT;
        /// <summary>
        /// STATUS_REPORT is 0x1E, closing the STATUS group at 0x1C to 0x1E. That group is separate
        /// from STATE (0x01 to 0x03) and from ALARM_STATUS (0x22 to 0x24).
        /// </summary>
        public const cmds CHIMNEY_FAN_STATUS_REPORT = cmds.CHIMNEY_FAN_STATUS_REPORT;
        public const cmds CHIMNEY_FAN_START_TEMP_GET = cmds.CHIMNEY_FAN_START_TEMP_GET;
        public const cmds CHIMNEY_FAN_STATUS_GET = cmds.CHIMNEY_FAN_STATUS_GET;
        public const cmds CHIMNEY_FAN_STATE_REPORT = cmds.CHIMNEY_FAN_STATE_REPORT;
        public const cmds CHIMNEY_FAN_ALARM_STATUS_SET = cmds.CHIMNEY_FAN_ALARM_STATUS_SET;
        /// <summary>
        /// MIN_SPEED is 0x25 to 0x27, the last full SET, GET, REPORT triple.
        /// </summary>
        public const cmds CHIMNEY_FAN_MIN_SPEED_SET = cmds.CHIMNEY_FAN_MIN_SPEED_SET;
        public const cmds CHIMNEY_FAN_ALARM_TEMP_GET = cmds.CHIMNEY_FAN_ALARM_TEMP_GET;
        public const cmds CHIMNEY_FAN_STOP_TIME_REPORT = cmds.CHIMNEY_FAN_STOP_TIME_REPORT;
        public const cmds CHIMNEY_FAN_SETUP_GET = cmds.CHIMNEY_FAN_SETUP_GET;
        public const cmds CHIMNEY_FAN_ALARM_LOG_REPORT = cmds.CHIMNEY_FAN_ALARM_LOG_REPORT;
        public const cmds CHIMNEY_FAN_MIN_SPEED_REPORT = cmds.CHIMNEY_FAN_MIN_SPEED_REPORT;
        public const cmds CHIMNEY_FAN_SPEED_GET = cmds.CHIMNEY_FAN_SPEED_GET;
        /// <summary>
        /// STOP_TEMP, at 0x0A to 0x0C, sits between START_TEMP (0x07 to 0x09) and ALARM_TEMP (0x0D
        /// to 0x0F), so the three temperature groups fill 0x07 to 0x0F without a break.
        /// </summary>
        public const cmds CHIMNEY_FAN_STOP_TEMP_GET = cmds.CHIMNEY_FAN_STOP_TEMP_GET;
        public const cmds CHIMNEY_FAN_ALARM_STATUS_GET = cmds.CHIMNEY_FAN_ALARM_STATUS_GET;
        public const cmds CHIMNEY_FAN_STOP_TEMP_SET = cmds.CHIMNEY_FAN_STOP_TEMP_SET;
        public const cmds CHIMNEY_FAN_BOOST_TIME_GET = cmds.CHIMNEY_FAN_BOOST_TIME_GET;
        public const cmds CHIMNEY_FAN_MODE_GET = cmds.CHIMNEY_FAN_MODE_GET;
        /// <summary>
        /// DEFAULT_SET, at 0x28, is the highest value and has no GET or REPORT, and 0x29 is the
        /// next free number. A new member must not repeat an existing value, because a switch with
        /// two case labels of equal value does not compile.
        /// </summary>
        public const cmds CHIMNEY_FAN_DEFAULT_SET = cmds.CHIMNEY_FAN_DEFAULT_SET;
        public const cmds CHIMNEY_FAN_MIN_SPEED_GET = cmds.CHIMNEY_FAN_MIN_SPEED_GET;
        public const cmds CHIMNEY_FAN_STATUS_SET = cmds.CHIMNEY_FAN_STATUS_SET;
        public const cmds CHIMNEY_FAN_STATE_GET = cmds.CHIMNEY_FAN_STATE_GET;
        public const cmds CHIMNEY_FAN_START_TEMP_SET = cmds.CHIMNEY_FAN_START_TEMP_SET;
        /// <summary>
        /// SETUP_SET (0x19) is the last of exactly 40 aliases, one per enum member. An enum member
        /// added without an alias here can be reached only through the cmds qualifier.
        /// </summary>
        public const cmds CHIMNEY_FAN_SETUP_SET = cmds.CHIMNEY_FAN_SETUP_SET;
        
        /// <summary>
        /// CHIMNEY_FAN CC commands 
        /// </summary> 
        public enum cmds
        { 
            /// <summary>
            /// CHIMNEY_FAN_ALARM_TEMP_SET'command
            /// </summary>        
            CHIMNEY_FAN_ALARM_TEMP_SET = 0x0D,
            /// <summary>
            /// CHIMNEY_FAN_STOP_TIME_GET'command
            /// </summary>        
            CHIMNEY_FAN_STOP_TIME_GET = 0x14,
            /// <summary>
            /// CHIMNEY_FAN_ALARM_STATUS_REPORT'command
            /// </summary>        
            CHIMNEY_FAN_ALARM_STATUS_REPORT = 0x24,
            /// <summary>
            /// CHIMNEY_FAN_STOP_TIME_SET'command
            /// </summary>        
            CHIMNEY_FAN_STOP_TIME_SET = 0x13,
            /// <summary>
            /// CHIMNEY_FAN_ALARM_LOG_SET'command
            /// </summary>        
            CHIMNEY_FAN_ALARM_LOG_SET = 0x1F,
            /// <summary>
            /// CHIMNEY_FAN_START_TEMP_REPORT'command
            /// </summary>        
            CHIMNEY_FAN_START_TEMP_REPORT = 0x09,
            /// <summary>
            /// CHIMNEY_FAN_ALARM_LOG_GET'command
            /// </summary>        
            CHIMNEY_FAN_ALARM_LOG_GET = 0x20,
            /// <summary>
            /// CHIMNEY_FAN_SPEED_SET'command
            /// </summary>        
            CHIMNEY_FAN_SPEED_SET = 0x04,
            /// <summary>
            /// CHIMNEY_FAN_ALARM_TEMP_REPORT'command
            /// </summary>        
            CHIMNEY_FAN_ALARM_TEMP_REPORT = 0x0F,
            /// <summary>
            /// CHIMNEY_FAN_BOOST_TIME_SET'command
            /// </summary>        
            CHIMNEY_FAN_BOOST_TIME_SET = 0x10,
            /// <summary>
            /// CHIMNEY_FAN_MODE_SET'command
            /// </summary>        
            CHIMNEY_FAN_MODE_SET = 0x16,
            /// <summary>
            /// CHIMNEY_FAN_SETUP_REPORT'command
            /// </summary>        
            CHIMNEY_FAN_SETUP_REPORT = 0x1B,
            /// <summary>
            /// CHIMNEY_FAN_STATE_SET'command
            /// </summary>        
            CHIMNEY_FAN_STATE_SET = 0x01,
            /// <summary>
            /// CHIMNEY_FAN_SPEED_REPORT'command
            /// </summary>        
            CHIMNEY_FAN_SPEED_REPORT = 0x06,
            /// <summary>
            /// CHIMNEY_FAN_MODE_REPORT'command
            /// </summary>        
            CHIMNEY_FAN_MODE_REPORT = 0x18,
            /// <summary>
            /// CHIMNEY_FAN_STOP_TEMP_REPORT'command
            /// </summary>        
            CHIMNEY_FAN_STOP_TEMP_REPORT = 0x0C,
            /// <summary>
            /// CHIMNEY_FAN_BOOST_TIME_REPORT'command
            /// </summary>        
            CHIMNEY_FAN_BOOST_TIME_REPORT = 0x12,
            /// <summary>
            /// CHIMNEY_FAN_STATUS_REPORT'command
            /// </summary>        
            CHIMNEY_FAN_STATUS_REPORT = 0x1E,
            /// <summary>
            /// CHIMNEY_FAN_START_TEMP_GET'command
            /// </summary>        
            CHIMNEY_FAN_START_TEMP_GET = 0x08,
            /// <summary>
            /// CHIMNEY_FAN_STATUS_GET'command
            /// </summary>        
            CHIMNEY_FAN_STATUS_GET = 0x1D,
            /// <summary>
            /// CHIMNEY_FAN_STATE_REPORT'command
            /// </summary>        
            CHIMNEY_FAN_STATE_REPORT = 0x03,
            /// <summary>
            /// CHIMNEY_FAN_ALARM_STATUS_SET'command
            /// </summary>        
            CHIMNEY_FAN_ALARM_STATUS_SET = 0x22,
            /// <summary>
            /// CHIMNEY_FAN_MIN_SPEED_SET'command
            /// </summary>        
            CHIMNEY_FAN_MIN_SPEED_SET = 0x25,
            /// <summary>
            /// CHIMNEY_FAN_ALARM_TEMP_GET'command
            /// </summary>        
            CHIMNEY_FAN_ALARM_TEMP_GET = 0x0E,
            /// <summary>
            /// CHIMNEY_FAN_STOP_TIME_REPORT'command
            /// </summary>        
            CHIMNEY_FAN_STOP_TIME_REPORT = 0x15,
            /// <summary>
            /// CHIMNEY_FAN_SETUP_GET'command
            /// </summary>        
            CHIMNEY_FAN_SETUP_GET = 0x1A,
            /// <summary>
            /// CHIMNEY_FAN_ALARM_LOG_REPORT'command
            /// </summary>        
            CHIMNEY_FAN_ALARM_LOG_REPORT = 0x21,
            /// <summary>
            /// CHIMNEY_FAN_MIN_SPEED_REPORT'command
            /// </summary>        
            CHIMNEY_FAN_MIN_SPEED_REPORT = 0x27,
            /// <summary>
            /// CHIMNEY_FAN_SPEED_GET'command
            /// </summary>        
            CHIMNEY_FAN_SPEED_GET = 0x05,
            /// <summary>
            /// CHIMNEY_FAN_STOP_TEMP_GET'command
            /// </summary>        
            CHIMNEY_FAN_STOP_TEMP_GET = 0x0B,
            /// <summary>
            /// CHIMNEY_FAN_ALARM_STATUS_GET'command
            /// </summary>        
            CHIMNEY_FAN_ALARM_STATUS_GET = 0x23,
            /// <summary>
            /// CHIMNEY_FAN_STOP_TEMP_SET'command
            /// </summary>        
            CHIMNEY_FAN_STOP_TEMP_SET = 0x0A,
            /// <summary>
            /// CHIMNEY_FAN_BOOST_TIME_GET'command
            /// </summary>        
            CHIMNEY_FAN_BOOST_TIME_GET = 0x11,
            /// <summary>
            /// CHIMNEY_FAN_MODE_GET'command
            /// </summary>        
            CHIMNEY_FAN_MODE_GET = 0x17,
            /// <summary>
            /// CHIMNEY_FAN_DEFAULT_SET'command
            /// </summary>        
            CHIMNEY_FAN_DEFAULT_SET = 0x28,
            /// <summary>
            /// CHIMNEY_FAN_MIN_SPEED_GET'command
            /// </summary>        
            CHIMNEY_FAN_MIN_SPEED_GET = 0x26,
            /// <summary>
            /// CHIMNEY_FAN_STATUS_SET'command
            /// </summary>        
            CHIMNEY_FAN_STATUS_SET = 0x1C,
            /// <summary>
            /// CHIMNEY_FAN_STATE_GET'command
            /// </summary>        
            CHIMNEY_FAN_STATE_GET = 0x02,
            /// <summary>
            /// CHIMNEY_FAN_START_TEMP_SET'command
            /// </summary>        
            CHIMNEY_FAN_START_TEMP_SET = 0x07,
            /// <summary>
            /// CHIMNEY_FAN_SETUP_SET'command
            /// </summary>        
            CHIMNEY_FAN_SETUP_SET = 0x19,
        }
    }
}
