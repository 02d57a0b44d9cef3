using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class cmdNodeNaming
       * @brief NODE_NAMING commands container.
       * 
       * Generated from SDS10244_NodeNamingandLocation_command_class_specification_1_1.
       * Revision:  1.2
       */
    public class cmdNodeNaming
    {
        #region AppLayer 7.13.3 NODE_NAMING, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte NODE_NAMING_VERSION = 0x01;

        /// <summary>
        /// Node naming set enumeration.
        /// </summary>
        public enum cmds {NODE_NAMING_NODE_LOCATION_SET=(Byte)0x04, NODE_NAMING_NODE_NAME_SET=(Byte)0x01, ZW_CHAR_REPR_ASCII_CODE=(Byte)0x00, NODE_NAMING_NODE_LOCATION_REPORT=(Byte)0x06, NODE_NAMING_NODE_NAME_REPORT=(Byte)0x03, NODE_NAMING_NODE_LOCATION_GET=(Byte)0x05, NODE_NAMING_NODE_NAME_GET=(Byte)0x02 };

        /// <summary>
        /// ZW_CHAR_REPR_ASCII_CODE is 0x00, a character representation value rather than a command
        /// ID; it sits in the same enum, so code that walks the cmds values will meet it alongside
        /// the real commands.
        /// </summary>
        public const cmds NODE_NAMING_NODE_LOCATION_SET = cmds.NODE_NAMING_NODE_LOCATION_SET;
        //!< Used to specify the physical location of a node.
        public const cmds NODE_NAMING_NODE_NAME_SET = cmds.NODE_NAMING_NODE_NAME_SET;
        //!< Used to specify the name of a node.
        public const cmds ZW_CHAR_REPR_ASCII_CODE = cmds.ZW_CHAR_REPR_ASCII_CODE;
        /// <summary>
        /// The location commands (0x04 to 0x06) follow the same SET, GET, REPORT order as the name
        /// commands (0x01 to 0x03), each shifted by three.
        /// </summary>
        public const cmds NODE_NAMING_NODE_LOCATION_REPORT = cmds.NODE_NAMING_NODE_LOCATION_REPORT;
        //!< Transmitted by a supporting node to advertise its location.
        public const cmds NODE_NAMING_NODE_NAME_REPORT = cmds.NODE_NAMING_NODE_NAME_REPORT;
        //!< Transmitted by a supporting node to advertise its name.
        public const cmds NODE_NAMING_NODE_LOCATION_GET = cmds.NODE_NAMING_NODE_LOCATION_GET;
        //!< Transmitted to a specific node to retrieve its location.
        public const cmds NODE_NAMING_NODE_NAME_GET = cmds.NODE_NAMING_NODE_NAME_GET;
        //!< Transmitted to a specific node to retrieve its name.
        #endregion
    }
}
