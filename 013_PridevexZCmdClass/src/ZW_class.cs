/*
 * Builds command frames as byte arrays. Each ZW_ method writes a command-class byte, a command
 * byte and its arguments, in that order, and hands them to FillCmd, which copies them into a new
 * buffer. Methods that take a trailing byte array pass it as the first argument of the
 * two-argument FillCmd, so its bytes are appended after the fixed fields. The class keeps no
 * state, so the calls need no setup and can be made in any order.
 */
namespace Pridevex.ZCmdClass
{
    public static class ZW_class
    {
        /// <summary>
        /// Positions in a command built here: the command class first, then the command.
        /// </summary>
        public enum CmdDataIndex
        {
            /// <summary>
            /// Index of the command-class byte, which every builder here writes first.
            /// </summary>
            CmdClass = 0,
            /// <summary>
            /// Index of the command byte. FillCmd copies indices 0 and 1 before its loop, so every
            /// frame needs both.
            /// </summary>
            Cmd = 1
        }

        /// <summary>
        /// Copies the given command bytes into a new command buffer.
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public static byte[] FillCmd(params byte[] values)
        {
            // i tracks the next source byte. After the two fixed copies it is 2, and the loop
            // carries on from there, so each byte lands at the same index it had in values.
            int i = 0;
            byte[] buf = new byte[values.Length];
            // The first two bytes are copied before the loop. If values has fewer than two
            // entries, these index steps throw IndexOutOfRangeException, so callers pass at least
            // the class and the command.
            buf[0] = values[i++];
            buf[1] = values[i++];

            // For {0x20, 0x01, 0x63} the loop runs once, at i = 2, and returns a new three-byte
            // array that shares no storage with values.
            for (; i < values.Length; i++)
            {
                buf[i] = values[i];
            }
            return buf;
        }

        /// <summary>
        /// Writes values first, each at its own index, then appends array's bytes. For array {5, 7}
        /// and values {0x85, 0x01, 0x01} the result is {0x85, 0x01, 0x01, 5, 7}. A null or empty
        /// array gives the same result as the one-argument overload.
        /// </summary>
        public static byte[] FillCmd(byte[] array, params byte[] values)
        {
            int i = 0;
            byte[] buf;
           
            // The buffer length is the two lengths added together, so the append loop fills it
            // exactly.
            if (array != null)
            {
                buf = new byte[values.Length + array.Length];
            }
            else
            {
                buf = new byte[values.Length];
            }

            buf[0] = values[i++];
            buf[1] = values[i++];

            // When this loop ends, i equals values.Length, which is where the append loop starts
            // writing.
            for (; i < values.Length; i++)
            {
                buf[i] = values[i];
            }

            // now copy the array in the new buffer off the end 
            for (int j = 0; array != null && j < array.Length; j++)
            {
                // i keeps counting past the fixed fields. The null test in the loop condition
                // skips the loop when array is null.
                buf[i++] = array[j];
            }
            
            return buf;
        }
        /// <summary>
        /// Basic frames share class byte 0x20. Set, get and report use command bytes 0x01, 0x02 and
        /// 0x03, which match cmdBasic.cmds. Set and report carry one value byte.
        /// </summary>
        public static byte[] ZW_BasicSetFrame(byte val)
        {
            return FillCmd(new byte[] { 0x20, 0x01, val });
        }
        public static byte[] ZW_BasicGetFrame()
        {
            return FillCmd(new byte[] { 0x20, 0x02 });
        }
        public static byte[] ZW_BasicReportFrame(byte val)
        {
            return FillCmd(new byte[] { 0x20, 0x03, val });
        }
        /// <summary>
        /// The data1 argument follows the two bytes 0x88 0x01.
        /// </summary>
        public static byte[] ZW_PropietarySetFrame(byte data1)
        {
            return FillCmd(new byte[] { 0x88, 0x01, data1 });
        }
        public static byte[] ZW_PropietaryGetFrame()
        {
            return FillCmd(new byte[] { 0x88, 0x02 });
        }
        public static byte[] ZW_PropetaryReportFrame(byte data)
        {
            return FillCmd(new byte[] { 0x88, 0x03, data});
        }
        /// <summary>
        /// Binary switch frames use class byte 0x25 with commands 0x01 to 0x03, which match
        /// SWITCH_BINARY_SET, GET and REPORT in cmdSwitchBinary.
        /// </summary>
        public static byte[] ZW_BinarySwitchSetFrame(byte val)
        {
            return FillCmd(new byte[] { 0x25, 0x01, val });
        }
        public static byte[] ZW_BinarySwitchGetFrame()
        {
            return FillCmd(new byte[] { 0x25, 0x02 });
        }
        public static byte[] ZW_BinarySwitchReportFrame(byte val)
        {
            return FillCmd(new byte[] { 0x25, 0x03, val });
        }
        /// <summary>
        /// Multilevel switch commands 0x01 to 0x05 match the SET, GET, REPORT, START_LEVEL_CHANGE
        /// and STOP_LEVEL_CHANGE values in cmdSwitchMultilevel.cmds.
        /// </summary>
        public static byte[] ZW_MultilevelSwitchSetFrame(byte val)
        {
            return FillCmd(new byte[] { 0x26, 0x01, val });
        }
        public static byte[] ZW_MultilevelSwitchGetFrame()
        {
            return FillCmd(new byte[] { 0x26, 0x02});
        }
        public static byte[] ZW_MultilevelSwitchReportFrame(byte val)
        {
            return FillCmd(new byte[] { 0x26, 0x03, val});
        }
        /// <summary>
        /// dir and startValue are written as given, in that order, after command 0x04. No bits of
        /// dir are checked or masked here.
        /// </summary>
        public static byte[] ZW_MultilevelSwitchStartChangeFrame(byte dir, byte startValue)
        {
            return FillCmd(new byte[] { 0x26, 0x04, dir, startValue });
        }
        public static byte[] ZW_MultilevelSwitchStopChangeFrame()
        {
            return FillCmd(new byte[] { 0x26, 0x05 });
        }        
        /// <summary>
        /// All-switch frames use class byte 0x27. The on and off frames use commands 0x04 and 0x05,
        /// which match SWITCH_ALL_ON and SWITCH_ALL_OFF, and they carry no value byte.
        /// </summary>
        public static byte[] ZW_AllSwitchSetFrame(byte val)
        {
            return FillCmd(new byte[] { 0x27, 0x01, val });
        }
        public static byte[] ZW_AllSwitchGetFrame()
        {
            return FillCmd(new byte[] { 0x27, 0x02 });
        }
        public static byte[] ZW_AllSwitchReportFrame(byte val)
        {
            return FillCmd(new byte[] { 0x27, 0x03, val });
        }
        public static byte[] ZW_AllSwitchOnFrame()
        {
            return FillCmd(new byte[] { 0x27, 0x04 });
        }
        public static byte[] ZW_AllSwitchOffFrame()
        {
            return FillCmd(new byte[] { 0x27, 0x05 });
        }
        public static byte[] ZW_BinarySensorGetFrame()
        {
            return FillCmd(new byte[] { 0x30, 0x02 });
        }
        public static byte[] ZW_BinarySensorReportFrame(byte val)
        {
            return FillCmd(new byte[] { 0x30, 0x03, val });
        }
        public static byte[] ZW_MultilevelSensorGetFrame()
        {
            return FillCmd(new byte[] { 0x31, 0x04 });
        }
        /// <summary>
        /// All four value bytes are always written, in argument order, whatever sValueFormat holds.
        /// The result is an eight-byte frame.
        /// </summary>
        public static byte[] ZW_MultilevelSensorReportFrame(byte sType, byte sValueFormat, byte sValue1, byte sValue2, byte sValue3, byte sValue4)
        {
            return FillCmd(new byte[] { 0x31, 0x05, sType, sValueFormat, sValue1, sValue2, sValue3, sValue4 });
        }
        public static byte[] ZW_PulseMeterGetFrame()
        {
            return FillCmd(new byte[] { 0x35, 0x04 });
        }
        /// <summary>
        /// The caller splits the pulse count into four bytes, which are written in argument order
        /// after command 0x05.
        /// </summary>
        public static byte[] ZW_PulseMeterReportFrame(byte pulseCount1, byte pulseCount2, byte pulseCount3, byte pulseCount4)
        {
            return FillCmd(new byte[] { 0x35, 0x05, pulseCount1, pulseCount2, pulseCount3, pulseCount4 });
        }
        public static byte[] ZW_VersionGetFrame()
        {
            return FillCmd(new byte[] { 0x86, 0x11 });
        }
        /// <summary>
        /// The report command byte here is 0x12, the one that follows the version get command
        /// 0x11.
        /// </summary>
        public static byte[] ZW_VersionReportFrame(byte lib, byte pver, byte psver, byte appver, byte appsubver )
        {
            // The five version bytes follow in argument order, giving a seven-byte frame.
            return FillCmd(new byte[] { 0x86, 0x12, lib, pver, psver, appver, appsubver });
        }

        public static byte[] ZW_VersionCommandClassGetFrame()
        {
            return FillCmd(new byte[] { 0x86, 0x13 });
        }

        /// <summary>
        /// reqclass and then version follow command 0x14, the command after the class-get command
        /// 0x13.
        /// </summary>
        public static byte[] ZW_VersionCommandClassReportFrame(byte reqclass, byte version)
        {
            return FillCmd(new byte[] { 0x86, 0x14, reqclass, version });
        }

        /// <summary>
        /// Chooses the smallest width for setValue: above 0xFFFF gives size 4, above 0xFF gives
        /// size 2, and anything else gives size 1. All three branches use command 0x04. parmValue
        /// is cut to its low byte, so 0x105 becomes parameter 0x05.
        /// </summary>
        public static byte[] ZW_ConfigurationSetFrame(uint parmValue, uint setValue)
        {
            byte parmNumber = (byte)parmValue;
            byte size, val1, val2, val3, val4;

            if (setValue > 0xFFFF)
            {
                size = 0x04;
                // Bytes are written most significant first. For example, 0x00012345 gives size 4
                // and the bytes 0x00, 0x01, 0x23, 0x45.
                val1 = (byte)((setValue >> 0x18) & 0xff);
                val2 = (byte)((setValue >> 0x10) & 0xff);
                val3 = (byte)((setValue >> 0x08) & 0xff);
                val4 = (byte)((setValue >> 0x00) & 0xff);
                return FillCmd(new byte[] { 0x70, 0x04, parmNumber, size, val1, val2, val3, val4 });
            }
            else if (setValue > 0xFF)
            {
                byte size1, val5, val6;
                size1 = 0x02;
                // For 0x1234 this branch writes size 2, then 0x12 and 0x34, giving a six-byte
                // frame.
                val5 = (byte)((setValue >> 0x8) & 0xff);
                val6 = (byte)((setValue >> 0) & 0xff);
                return FillCmd(new byte[] { 0x70, 0x04, parmNumber, size1, val5, val6 });
            }
            else
            {
                byte size1 = 0x01;
                // Values from 0 to 0xFF take one byte. For example, 0x7F gives {0x70, 0x04, parm,
                // 0x01, 0x7F}.
                byte val = (byte)(setValue & 0xff);
                return FillCmd(new byte[] { 0x70, 0x04, parmNumber, size1, val});
            }
        }
        /// <summary>
        /// Takes no parameter number, so the frame is only the two header bytes.
        /// </summary>
        public static byte[] ZW_ConfigurationGetFrame()
        {
            return FillCmd(new byte[] { 0x70, 0x05 });
        }
        /// <summary>
        /// Always carries exactly two value bytes after size, whatever size holds.
        /// </summary>
        public static byte[] ZW_ConfigurationReportFrame(byte parmNumber, byte size, byte cValue1, byte cValue2)
        {
            return FillCmd(new byte[] { 0x70, 0x06, parmNumber, size, cValue1, cValue2 });
        }
        /// <summary>
        /// The groupings get uses command 0x05. Set, get, report and remove use 0x01 to 0x04.
        /// </summary>
        public static byte[] ZW_AssociationGetGroupingsFrame()
        {
            return FillCmd(new byte[] { 0x85, 0x05 });
        }
        public static byte[] ZW_AssociationGetFrame(byte groupNo)
        {
            return FillCmd(new byte[] { 0x85, 0x02, groupNo } );

        }
        /// <summary>
        /// nodeIDs is appended after groupID. Group 2 with nodes {3, 4} gives {0x85, 0x01, 0x02,
        /// 0x03, 0x04}, and a null list gives just the three-byte header.
        /// </summary>
        public static byte[] ZW_AssociationSetFrame(byte groupID, byte[] nodeIDs)
        {
            return FillCmd(nodeIDs, new byte[]{ 0x85, 0x01, groupID });
        }
        public static byte[] ZW_AssociationReportFrame(byte groupId, byte maxNodesSupported, byte reportsToFollow, byte nodeId)
        {
            return FillCmd(new byte[] { 0x85, 0x03, groupId, maxNodesSupported, reportsToFollow, nodeId });
        }
        public static byte[] ZW_AssociationRemoveFrame(byte groupId, byte nodeId)
        {
            // A nodeId of 0 drops the node byte and leaves a three-byte frame naming only the
            // group. Any other id is written after the group.
            if (nodeId != 0)
            {
                return FillCmd(new byte[] { 0x85, 0x04, groupId, nodeId });
            }
            else
            {
                return FillCmd(new byte[] { 0x85, 0x04, groupId });
            }
        }
        /// <summary>
        /// The caller splits the test frame count into high and low bytes, and the high byte is
        /// written first.
        /// </summary>
        public static byte[] ZW_PowerLevelTestNodeSetFrame(byte nodeId, byte powerLevel, byte testFrameCountMsb, byte testFrameCountLsb)
        {
            return FillCmd(new byte[] { 0x73, 0x04, nodeId, powerLevel, testFrameCountMsb, testFrameCountLsb });
        }

        public static byte[] ZW_PowerLevelTestNodeGetFrame()
        {
            return FillCmd(new byte[] { 0x73, 0x05 });
        }
        public static byte[] ZW_PowerLevelTestNodeReportFrame()
        {
            return FillCmd(new byte[] { 0x73, 0x06 });
        }
        /// <summary>
        /// Commands 0x31 and 0x33 match CTRL_REPLICATION_TRANSFER_GROUP and
        /// CTRL_REPLICATION_TRANSFER_SCENE. The sequence number sits at index 2, ahead of the ids.
        /// </summary>
        public static byte[] ZW_TransferGroupFrame(byte sequenceNo, byte groupId, byte nodeId)
        {
            return FillCmd(new byte[] { 0x21, 0x31, sequenceNo, groupId, nodeId });
        }
        public static byte[] ZW_TransferSceneFrame(byte sequenceNo, byte sceneId, byte nodeId, byte level)
        {
            return FillCmd(new byte[] { 0x21, 0x33, sequenceNo, sceneId, nodeId, level });
        }
        public static byte[] ZW_ProtectionSetFrame(byte state)
        {
            return FillCmd(new byte[] { 0x75, 0x01, state });
        }

        public static byte[] ZW_ProtectionGetFrame()
        {
            return FillCmd(new byte[] { 0x75, 0x02 });
        }
        public static byte[] ZW_ProtectionReportFrame(byte state)
        {
            return FillCmd(new byte[] { 0x75, 0x03, state });
        }
        /// <summary>
        /// The interval arrives as three bytes, sec1 to sec3, written in argument order and
        /// followed by the node id. The interval report below uses the same layout with command
        /// 0x06.
        /// </summary>
        public static byte[] ZW_WakeUpSetFrame(byte sec1, byte sec2, byte sec3, byte nid)
        {
            return FillCmd(new byte[] { 0x84, 0x04, sec1, sec2, sec3, nid});
        }
        public static byte[] ZW_WakeUpGetFrame()
        {
            return FillCmd(new byte[] { 0x84, 0x05 });
        }
        public static byte[] ZW_WakeUpIntervalReportFrame(byte sec1, byte sec2, byte sec3, byte nodeId)
        {
            return FillCmd(new byte[] { 0x84, 0x06, sec1, sec2, sec3, nodeId });
        }
        public static byte[] ZW_WakeUpNotificationFrame()
        {
            return FillCmd(new byte[] { 0x84, 0x07 });
        }
        public static byte[] ZW_WakeUpNoMoreFrame()
        {
            return FillCmd(new byte[] { 0x84, 0x08 });
        }
        /// <summary>
        /// Lock frames use class byte 0x76 with commands 0x01 to 0x03. Set and report carry one
        /// state byte.
        /// </summary>
        public static byte[] ZW_LockSetFrame(byte state)
        {
            return FillCmd(new byte[] { 0x76, 0x01, state });

        }
        public static byte[] ZW_LockGetFrame()
        {
            return FillCmd(new byte[] { 0x76, 0x02 });
        }
        public static byte[] ZW_LockReportFrame(byte state)
        {
            return FillCmd(new byte[] { 0x76, 0x03, state });
        }
        public static byte[] ZW_BatteryGetFrame()
        {
            return FillCmd(new byte[] { 0x80, 0x02 });
        }
        public static byte[] ZW_BatteryReportFrame(byte level)
        {
            return FillCmd(new byte[] { 0x80, 0x03, level });
        }
        /// <summary>
        /// ww_hh is written as a single byte, followed by minute. Any packing of two fields into
        /// ww_hh is left to the caller.
        /// </summary>
        public static byte[] ZW_ClockSetFrame(byte ww_hh, byte minute)
        {
            return FillCmd(new byte[] { 0x81, 0x04, ww_hh, minute });
        }

        public static byte[] ZW_ClockGetFrame()
        {
            return FillCmd(new byte[] { 0x81, 0x05 });
        }
        public static byte[] ZW_ClockReportFrame(byte ww_hh, byte minute)
        {
            return FillCmd(new byte[] { 0x81, 0x06, ww_hh, minute });
        }
        /// <summary>
        /// The six report bytes are written in pairs, mid, then ptyp, then pid, with each pair in
        /// argument order.
        /// </summary>
        public static byte[] ZW_ManufacturerSpecificGetFrame()
        {
            return FillCmd(new byte[] { 0x72, 0x04 });
        }
        public static byte[] ZW_ManufacturerSpecificReportFrame(byte mid1, byte mid2, byte ptyp1, byte ptyp2, byte pid1, byte pid2)
        {
            return FillCmd(new byte[] { 0x72, 0x05, mid1, mid2, ptyp1, ptyp2, pid1, pid2 });
        }
        /// <summary>
        /// level and then timeout follow command 0x01. The report uses the same order with command
        /// 0x03.
        /// </summary>
        public static byte[] ZW_PowerLevelSetFrame(byte level, byte timeout)
        {
            return FillCmd(new byte[] { 0x73, 0x01, level, timeout });
        }
        public static byte[] ZW_PowerLevelGetFrame()
        {
            return FillCmd(new byte[] { 0x73, 0x02 });	    
        }
        public static byte[] ZW_PowerLevelReportFrame(byte level, byte timeout)
        {
            return FillCmd(new byte[] { 0x73, 0x03, level, timeout });
        }
        /// <summary>
        /// The class byte to query follows command 0x04. The report carries the class and then its
        /// count.
        /// </summary>
        public static byte[] ZW_MultiInstanceGetFrame(byte classToGet)
        {
            return FillCmd(new byte[] { 0x60, 0x04, classToGet});
        }
        public static byte[] ZW_MultiInstanceReportFrame(byte classReported, byte count)
        {
            return FillCmd(new byte[] { 0x60, 0x05, classReported, count });
        }
        
        /// <summary>
        /// commands is appended after six fixed bytes. Two command bytes give an eight-byte frame,
        /// and a null array gives only the six-byte header.
        /// </summary>
        public static byte[] ZW_SimpleAVControlSetFrame(byte sequenceNumber, byte keyAttributes, byte itemIDMSB, byte itemIDLSB, byte[] commands)
        {
        	return (FillCmd(commands, new byte[] { 0x94, 0x01, sequenceNumber, keyAttributes, itemIDMSB, itemIDLSB}));
        }
        public static byte[] ZW_SimpleAVControlGetFrame()
        {
        	return FillCmd(new byte[] { 0x94, 0x02 });
        }
        public static byte[] ZW_SimpleAVControlReportFrame(byte numberOfReports)
        {
        	return FillCmd(new byte[] { 0x94, 0x03, numberOfReports});
        }
        public static byte[] ZW_SimpleAVControlSupportedGetFrame(byte reportNo)
        {
        	return FillCmd(new byte[] { 0x94, 0x04, reportNo});
        }
        /// <summary>
        /// The bitmask bytes are appended after reportNo, and the frame length grows with the mask.
        /// </summary>
        public static byte[] ZW_SimpleAVControlSupportedReportFrame(byte reportNo, byte[] bitmask)
        {
        	return FillCmd(bitmask, new byte [] {0x94, 0x05, reportNo});
        }
        /// <summary>
        /// The object id and the starting index are each passed as two bytes, MSB first.
        /// </summary>
        public static byte[] ZW_AVContentBrowseMediaMDGet(byte objectIDMSB, byte objectIDLSB, byte startingIndexMSB, byte startingIndexLSB, byte requedstedCount)
        {
        	return FillCmd(new byte[] { 0x95, 0x02, objectIDMSB, objectIDLSB, startingIndexMSB, startingIndexLSB, requedstedCount});
        }
        /// <summary>
        /// The fixed part is thirteen bytes, and chars is appended after numericalPresOfChar. A
        /// null chars gives only those thirteen bytes.
        /// </summary>
        public static byte[] ZW_AVContentBrowseMediaMDReportFirst(byte objectIDMSB, byte objectIDLSB, byte reportsToFollow, byte foundObjectsMSB, byte foundObjectsLSB, byte parentIDMSB, byte parentIDLSB, byte childCountMSB, byte childCountLSB, byte objectType, byte numericalPresOfChar, byte[] chars)
        {
        	return FillCmd(chars, new byte[] {0x95, 0x03, objectIDMSB, objectIDLSB, reportsToFollow, foundObjectsMSB, foundObjectsLSB, parentIDMSB, parentIDLSB, childCountMSB, childCountLSB, objectType, numericalPresOfChar});
        }
        /// <summary>
        /// Uses the same command byte 0x03 as the first report, but only the object id and
        /// reportsToFollow come before chars.
        /// </summary>
        public static byte[] ZW_AVContentBrowseMediaMDReportCont(byte objectIDMSB, byte objectIDLSB, byte reportsToFollow, byte[] chars)
        {
        	return FillCmd(chars, new byte[] {0x95, 0x03, objectIDMSB, objectIDLSB, reportsToFollow});
        }
        public static byte[] ZW_AVContentMatchItemToRendererMDGet(byte objectIDMSB, byte objectIDLSB)
        {
        	return FillCmd(new byte[] {0x95, 0x04, objectIDMSB, objectIDLSB});
        }
        public static byte[] ZW_AVContentMatchItemToRendererMDReport2Byte(byte objectIDMSB, byte objectIDLSB, byte rendererID1, byte rendererID2)
        {
        	return FillCmd(new byte[] {0x95, 0x05, objectIDMSB, objectIDLSB, rendererID1,rendererID2});		
        }
        
        /// <summary>
        /// searchString is appended after eight fixed bytes, ending with numericalPresOfAChar.
        /// </summary>
        public static byte[] ZW_AVContentSearchMDGet(byte mediaType, byte searchType, byte objectIDMSB, byte objectIDLSB, byte sortOrder, byte numericalPresOfAChar, byte[] searchString)
        {
        	return FillCmd(searchString, new byte[] {0x96, 0x02,  mediaType, searchType, objectIDMSB, objectIDLSB, sortOrder, numericalPresOfAChar });
        }
        
        public static byte[] ZW_AVContentSearchMDReport(byte errorCode, byte foundObjectsMSB,byte foundObjectsLSB,byte objectIDMSB,byte objectIDLSB)
        {
        	return FillCmd(new byte[] {0x96, 0x03, errorCode, foundObjectsMSB, foundObjectsLSB, objectIDMSB, objectIDLSB});
        }
        public static byte[] ZW_AVRendererStatusGet(byte rendererID)
        {
        	return FillCmd(new byte[] {0x97, 0x02, rendererID});
        }
        /// <summary>
        /// Builds a seven-byte frame: renderer id, status, the active object id MSB first, and then
        /// the object type.
        /// </summary>
        public static byte[] ZW_AVRendererStatusReport(byte rendererID, byte status, byte activeObjectIDMSB, byte activeObjectIDLSB, byte objectType)
        {
        	return FillCmd(new byte[]  {0x97, 0x03, rendererID, status, activeObjectIDMSB, activeObjectIDLSB, objectType});
        }
    }
}
