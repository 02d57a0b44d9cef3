using System;

namespace Pridevex.ZCmdClass
{
    /*
           * @class cmdActuatorMultilevel
           * @brief ACTUATOR_MULTILEVEL commands container.
           * 
           * Generated from ACTUATOR_MULTILEVEL_ApplicationCommandClassSpecification.pdf revision 1.0.
           */
    public class cmdActuatorMultilevel
    {
        #region AppLayer 7.4.3 ACTUATOR_MULTILEVEL, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte ACTUATOR_MULTILEVEL_VERSION = 0x01;

        /// <summary>
        /// Actuator multilevel set enumeration.
        /// </summary>
        public enum cmds {ACTUATOR_MULTILEVEL_SUPPORTED_GET=(Byte)0x04, ACTUATOR_MULTILEVEL_SET=(Byte)0x01, ACTUATOR_MULTILEVEL_REPORT=(Byte)0x03, ACTUATOR_MULTILEVEL_SUPPORTED_REPORT=(Byte)0x05, ACTUATOR_MULTILEVEL_GET=(Byte)0x02 };

        /// <summary>
        /// SUPPORTED_GET (0x04) and SUPPORTED_REPORT (0x05) extend the SET, GET, REPORT set of 0x01
        /// to 0x03; each REPORT value is one above its GET.
        /// </summary>
        public const cmds ACTUATOR_MULTILEVEL_SUPPORTED_GET = cmds.ACTUATOR_MULTILEVEL_SUPPORTED_GET;
        /// <summary>
        /// Sets the actuator level; the target node is not required to answer.
        /// </summary>
        public const cmds ACTUATOR_MULTILEVEL_SET = cmds.ACTUATOR_MULTILEVEL_SET;
        public const cmds ACTUATOR_MULTILEVEL_REPORT = cmds.ACTUATOR_MULTILEVEL_REPORT;
        //!< Respond to ACTUATOR_MULTILEVEL_GET_COMMAND
        public const cmds ACTUATOR_MULTILEVEL_SUPPORTED_REPORT = cmds.ACTUATOR_MULTILEVEL_SUPPORTED_REPORT;
        //!< Respond to ACTUATOR_MULTILEVEL_SUPPORTED_GET
        public const cmds ACTUATOR_MULTILEVEL_GET = cmds.ACTUATOR_MULTILEVEL_GET;
        //!< Request device report
        #endregion
    }
}
