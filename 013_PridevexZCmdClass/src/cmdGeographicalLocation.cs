using System;

namespace Pridevex.ZCmdClass
{
	/*
		* @class cmdGeographicalLocation
		* @brief GEOGRAPHICAL_LOCATION commands container.
		* 
		*/
    public class cmdGeographicalLocation
    {
        #region AppLayer 7.4.3 GEOGRAPHICAL_LOCATION, version 1

        /// <summary>
        /// Version:  The version of the Command Class. 
        /// </summary>
        public const Byte GEOGRAPHICAL_LOCATION_VERSION = 0x01;

        /// <summary>
        /// Geographical location set enumeration.
        /// </summary>
        public enum cmds {GEOGRAPHICAL_LOCATION_SET=(Byte)0x01, GEOGRAPHICAL_LOCATION_REPORT=(Byte)0x03, GEOGRAPHICAL_LOCATION_GET=(Byte)0x02 };

        /// <summary>
        /// The usual SET 0x01, GET 0x02, REPORT 0x03 layout; GEOGRAPHICAL_LOCATION_GET (0x02)
        /// requests the report that carries the global position.
        /// </summary>
        public const cmds GEOGRAPHICAL_LOCATION_SET = cmds.GEOGRAPHICAL_LOCATION_SET;
        //!< Used to specify the global position of a node.
        public const cmds GEOGRAPHICAL_LOCATION_REPORT = cmds.GEOGRAPHICAL_LOCATION_REPORT;
        //!< Transmitted by a supporting node to advertise its global position.
        public const cmds GEOGRAPHICAL_LOCATION_GET = cmds.GEOGRAPHICAL_LOCATION_GET;

        #endregion
    }
}
