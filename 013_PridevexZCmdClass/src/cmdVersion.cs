using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class cmdVersion
       * @brief VERSION commands container.
       * 
       */
    public class cmdVersion
    {
        #region AppLayer 7.15.3 VERSION, version 1

        /// <summary>
        /// Version:  The version of the Command Class.
        /// </summary>
        public const Byte VERSION_VERSION = 0x01;

        /// <summary>
        /// Version enumeration.
        /// </summary>
        public enum cmds {VERSION_COMMAND_CLASS_REPORT=(Byte)0x14, VERSION_COMMAND_CLASS_GET=(Byte)0x13, VERSION_REPORT=(Byte)0x12, VERSION_GET=(Byte)0x11 };

        /// <summary>
        /// The VERSION command IDs run from 0x11 to 0x14, not from 0x01, so they cannot be mixed up
        /// with the low IDs used in the other classes.
        /// </summary>
        public const cmds VERSION_COMMAND_CLASS_REPORT = cmds.VERSION_COMMAND_CLASS_REPORT;
        //!< The Version Command Class Report Command advertises which version a specific Command Class is implemented with
        public const cmds VERSION_COMMAND_CLASS_GET = cmds.VERSION_COMMAND_CLASS_GET;
        //!< The Version Command Class Get Command requests which version a specific Command Class is implemented with.
        public const cmds VERSION_REPORT = cmds.VERSION_REPORT;
        //!< The Version Report Command advertises which Z-Wave library type and version the sensor is implemented with.
        public const cmds VERSION_GET = cmds.VERSION_GET;
        //!< The Version Get Command is the Z-Wave library version request for a desired target node.

        #endregion
    }
}
