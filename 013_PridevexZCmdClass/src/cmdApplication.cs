/*
 * Holds the version and command values of the Application status command class. The enum gives the
 * typed values, and the constants repeat them at class level.
 */
namespace Pridevex.ZCmdClass
{
    public class cmdApplication
    {
        /// <summary>
        /// This is the command class version
        /// </summary>
        public const byte APPLICATION_VERSION = 1;

        public enum cmds
        {
            APPLICATION_STATUS_BUSY = 0x01,
            APPLICATION_REJECTED_REQUEST = 0x02
        }
        public const cmds APPLICATION_STATUS_BUSY = cmds.APPLICATION_STATUS_BUSY;
        public const cmds APPLICATION_REJECTED_REQUEST = cmds.APPLICATION_REJECTED_REQUEST;
    }

}
