using System;

namespace Pridevex.ZCmdClass
{
    /*
       * @class cmdSceneActivation
       * @brief SCENE_ACTIVATION commands container.
       * 
       */
    public class cmdSceneActivation
    {
        #region AppLayer 7.8.3 SCENE_ACTIVATION, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte SCENE_ACTIVATION_VERSION = 0x01;
        /// <summary>
        /// Scene activation set enumeration.
        /// </summary>
        public enum cmds { SCENE_ACTIVATION_SET = (Byte)0x01};

        /// <summary>
        /// This class has only one command, SCENE_ACTIVATION_SET (0x01), so it defines no GET or
        /// REPORT.
        /// </summary>
        public const cmds SCENE_ACTIVATION_SET = cmds.SCENE_ACTIVATION_SET;
        //!< This command is used to set a specification in a device that is according to the specified scene id and activation time.
        #endregion
    }
}
