namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// Constants of the Controller Replication command class, used to transfer groups and scenes between controllers.
    /// </summary>

    public class cmdCtrlReplicationTransfer
    {
        /// <summary>
        /// This is the command class version
        /// </summary>
        public const byte CTRL_REPLICATION_TRANSFER_VERSION = 1;

        /// <summary>
        /// The commands and limits of the Controller Replication
        /// command class
        /// </summary>
        public enum cmds
        {
            /// <summary>
            /// These values are the command bytes used by ZW_TransferSceneFrame (0x33) and
            /// ZW_TransferGroupFrame (0x31).
            /// </summary>
            CTRL_REPLICATION_TRANSFER_SCENE = 0x33,
            /// <summary>
            /// This is a length limit stored in the enum, not a command, so do not send it as a
            /// command byte.
            /// </summary>
            CTRL_REPLICATION_NAME_MAX_TXT_LEN = 12,
            CTRL_REPLICATION_TRANSFER_GROUP_NAME = 0x32,
            CTRL_REPLICATION_TRANSFER_SCENE_NAME = 0x34,
            CTRL_REPLICATION_TRANSFER_GROUP = 0x31
        }

        /// <summary>
        /// Positions in the command data of ZW_TransferGroupFrame (class, command, sequence number,
        /// group id, node id) and ZW_TransferSceneFrame (class, command, sequence number, scene id,
        /// node id, level). In the group and scene name frames the name starts at serialAPIReplNodeId.
        /// </summary>
        public enum FrameIndex
        {
            serialAPIReplGrpId = 3,
            serialAPIReplNodeId = 4,
            serialAPIReplSceneNodeId = 5
        }

        public const cmds CTRL_REPLICATION_TRANSFER_SCENE = cmds.CTRL_REPLICATION_TRANSFER_SCENE;
        public const cmds CTRL_REPLICATION_NAME_MAX_TXT_LEN = cmds.CTRL_REPLICATION_NAME_MAX_TXT_LEN;
        public const cmds CTRL_REPLICATION_TRANSFER_GROUP_NAME = cmds.CTRL_REPLICATION_TRANSFER_GROUP_NAME;
        public const cmds CTRL_REPLICATION_TRANSFER_SCENE_NAME = cmds.CTRL_REPLICATION_TRANSFER_SCENE_NAME;
        public const cmds CTRL_REPLICATION_TRANSFER_GROUP = cmds.CTRL_REPLICATION_TRANSFER_GROUP;
    }

}
