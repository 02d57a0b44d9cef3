using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class cmdSceneActuatorConf
       * @brief SCENE_ACTUATOR_CONF commands container.
       * 
       */
    public class cmdSceneActuatorConf
    {
        #region AppLayer 7.9.3 SCENE_ACTUATOR_CONF, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte SCENE_ACTUATOR_CONF_VERSION = 0x01;

        /// <summary>
        /// Scene actuator conf enumeration.
        /// </summary>
        public enum cmds {SCENE_ACTUATOR_CONF_SET=(Byte)0x01, SCENE_ACTUATOR_CONF_REPORT=(Byte)0x03, SCENE_ACTUATOR_CONF_GET=(Byte)0x02 };

        /// <summary>
        /// The usual SET 0x01, GET 0x02, REPORT 0x03 layout. The values are the same as in
        /// cmdSceneControllerConf, so the command class has to be known before a value can be read
        /// correctly.
        /// </summary>
        public const cmds SCENE_ACTUATOR_CONF_SET = cmds.SCENE_ACTUATOR_CONF_SET;
        //!< This command is used to configure a scene in a Scene Actuator.
        public const cmds SCENE_ACTUATOR_CONF_REPORT = cmds.SCENE_ACTUATOR_CONF_REPORT;
		//!< The report command is sent when requested with SCENE_ACTUATOR_CONF_GET.
		public const cmds SCENE_ACTUATOR_CONF_GET = cmds.SCENE_ACTUATOR_CONF_GET;
		//!< This command is used to request the supported scenes.

    #endregion
    }
}
