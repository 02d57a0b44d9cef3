using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class cmdAssociation
       * @brief ASSOCIATION commands container.
       * 
       */
    public class cmdAssociation
    {
        #region AppLayer 7.14.3 ASSOCIATION, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte ASSOCIATION_VERSION = 0x01;

        /// <summary>
        /// Association set enumeration.
        /// </summary>
        public enum cmds {ASSOCIATION_REMOVE=(Byte)0x04, ASSOCIATION_SET=(Byte)0x01, ASSOCIATION_GROUPINGS_REPORT=(Byte)0x06, ASSOCIATION_REPORT=(Byte)0x03, ASSOCIATION_GROUPINGS_GET=(Byte)0x05, ASSOCIATION_GET=(Byte)0x02 };

        /// <summary>
        /// ASSOCIATION_REMOVE is 0x04, not next to SET (0x01); the GET/REPORT pairs sit at
        /// 0x02/0x03 and 0x05/0x06.
        /// </summary>
        public const cmds ASSOCIATION_REMOVE = cmds.ASSOCIATION_REMOVE;
        //!< The Association Remove Command removes nodes from an association group in the receiving node.
        public const cmds ASSOCIATION_SET = cmds.ASSOCIATION_SET;
        //!< The Association Set Command adds nodes to an association group in the receiving node.
        public const cmds ASSOCIATION_GROUPINGS_REPORT = cmds.ASSOCIATION_GROUPINGS_REPORT;
        //!< The Association Groupings Report Command reports on the amount of association groups available in the sending node.
        public const cmds ASSOCIATION_REPORT = cmds.ASSOCIATION_REPORT;
        //!< The Association Report Command advertises current nodes in an association group in the receiving node.
        public const cmds ASSOCIATION_GROUPINGS_GET = cmds.ASSOCIATION_GROUPINGS_GET;
        //!< The Association Groupings Get Command requests the amount of association groups in the receiving node.
        public const cmds ASSOCIATION_GET = cmds.ASSOCIATION_GET;
        //!< The Association Get Command requests the associated nodes in an association group within the receiving node.

        #endregion
    }
}
