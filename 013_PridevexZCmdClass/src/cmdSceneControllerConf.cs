using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class cmdSceneControllerConf
       * @brief SCENE_CONTROLLER_CONF commands container.
       * 
       */
    public class cmdSceneControllerConf
    {
        #region AppLayer 7.10.3 SCENE_CONTROLLER_CONF, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte SCENE_CONTROLLER_CONF_VERSION = 0x01;

        /// <summary>
        /// Scene controller conf enumeration.
        /// </summary>
        public enum cmds {SCENE_CONTROLLER_CONF_SET=(Byte)0x01, SCENE_CONTROLLER_CONF_REPORT=(Byte)0x03, SCENE_CONTROLLER_CONF_GET=(Byte)0x02 };

        /// <summary>
        /// The values are the same as in cmdSceneActuatorConf; the class alone tells the two apart.
        /// </summary>
        public const cmds SCENE_CONTROLLER_CONF_SET = cmds.SCENE_CONTROLLER_CONF_SET;
        //!< This command is used to configure a scene in a controller.
        public const cmds SCENE_CONTROLLER_CONF_REPORT = cmds.SCENE_CONTROLLER_CONF_REPORT;
        //!< The report command is sent when requested with SCENE_CONTROLLER_CONF_GET.
        public const cmds SCENE_CONTROLLER_CONF_GET = cmds.SCENE_CONTROLLER_CONF_GET;
        //!< This command is used to request the supported scenes.
        #endregion
    }
}
