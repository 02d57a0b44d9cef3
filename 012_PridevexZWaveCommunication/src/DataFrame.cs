/*
 * Builds and parses serial API frames in two ways. The three-argument constructor copies a
 * finished payload for sending. The length-only constructor makes an empty frame that a receiver
 * fills one byte at a time through AddPayload until IsPayloadFull, sets Type and Command, and then
 * checks with IsChecksumValid. GetFrameBuffer lays the fields out in wire order and appends the
 * checksum; both it and IsChecksumValid take that checksum from CalculateChecksum over the whole
 * allocated payload.
 */
using System;
using System.Text;

namespace Pridevex.ZWave.Communication
{
    /// <summary>
    /// One frame of the serial API: SOF, LEN, TYPE, CMD, payload, CHK. LEN counts TYPE, CMD, the
    /// payload and CHK; CHK is 0xFF xor LEN xor TYPE xor CMD xor every payload byte.
    /// </summary>
    public class DataFrame
    {
        public const byte SOF = 0x01;
        public const byte ACK = 0x06;
        public const byte NAK = 0x15;
        public const byte CAN = 0x18;

        public enum FrameType : byte
        {
            Request = 0x00,
            Response = 0x01
        }

        /// <summary>
        /// The serial API function ids.
        /// </summary>
        public enum CommandType : byte
        {
            CmdSerialApiGetInitData = 0x02,
            CmdSerialApiApplNodeInformation = 0x03,
            CmdApplicationCommandHandler = 0x04,
            CmdZWaveGetControllerCapabilities = 0x05,
            CmdSerialApiSetTimeouts = 0x06,
            CmdSerialApiGetCapabilities = 0x07,
            CmdSerialApiSoftReset = 0x08,
            CmdZWaveSetRFReceiveMode = 0x10,
            CmdZWaveSendNodeInformation = 0x12,
            CmdZWaveSendData = 0x13,
            CmdZWaveSendDataMulti = 0x14,
            CmdZWaveGetVersion = 0x15,
            CmdZWaveSendDataAbort = 0x16,
            CmdZWaveRFPowerLevelSet = 0x17,
            CmdZWaveSendDataMeta = 0x18,
            CmdMemoryGetId = 0x20,
            CmdMemoryGetByte = 0x21,
            CmdMemoryPutByte = 0x22,
            CmdMemoryGetBuffer = 0x23,
            CmdMemoryPutBuffer = 0x24,
            CmdClockSet = 0x30,
            CmdClockGet = 0x31,
            CmdClockCompare = 0x32,
            CmdZWaveGetNodeProtocolInfo = 0x41,
            CmdZWaveSetDefault = 0x42,
            CmdZWaveReplicationCommandComplete = 0x44,
            CmdZWaveReplicationSendData = 0x45,
            CmdZWaveAssignReturnRoute = 0x46,
            CmdZWaveDeleteReturnRoute = 0x47,
            CmdZWaveRequestNodeNeighborUpdate = 0x48,
            CmdApplicationControllerUpdate = 0x49,
            CmdZWaveAddNodeToNetwork = 0x4A,
            CmdZWaveRemoveNodeFromNetwork = 0x4B,
            CmdZWaveCreateNewPrimary = 0x4C,
            CmdZWaveControllerChange = 0x4D,
            CmdZWaveSetLearnMode = 0x50,
            CmdZWaveAssignSucReturnRoute = 0x51,
            CmdZWaveEnableSuc = 0x52,
            CmdZWaveRequestNetworkUpdate = 0x53,
            CmdZWaveSetSucNodeId = 0x54,
            CmdZWaveDeleteSucReturnRoute = 0x55,
            CmdZWaveGetSucNodeId = 0x56,
            CmdZWaveSendSucId = 0x57,
            CmdZWaveRediscoveryNeeded = 0x59,
            CmdZWaveRequestNodeInfo = 0x60,
            CmdZWaveRemoveFailedNodeId = 0x61,
            CmdZWaveIsFailedNode = 0x62,
            CmdZWaveReplaceFailedNode = 0x63,
            CmdStoreNodeInfo = 0x83,
            CmdStoreHomeId = 0x84,
            CmdLockRouteResponse = 0x90,
            CmdSerialApiTest = 0x95,
            CmdSerialApiSlaveNodeInfo = 0xA0,
            CmdApplicationSlaveCommandHandler = 0xA1,
            CmdZWaveSendSlaveNodeInfo = 0xA2,
            CmdZWaveSendSlaveData = 0xA3,
            CmdZWaveSetSlaveLearnMode = 0xA4,
            CmdZWaveGetVirtualNodes = 0xA5,
            CmdZWaveIsVirtualNode = 0xA6,
            CmdZWaveSetPromiscuousMode = 0xD0
        }

        private FrameType type;
        private CommandType command;
        private byte[] payload;
        /// <summary>
        /// Counts the payload bytes written so far. The sending constructor sets it to the full
        /// length, so such a frame refuses any further AddPayload call.
        /// </summary>
        private int payloadIndex;

        /// <summary>
        /// An empty frame that the receiver fills byte by byte with AddPayload.
        /// </summary>
        public DataFrame(byte payloadLength)
        {
            // Type and Command stay at their default of zero until they are set, and zero is not a
            // named CommandType, so both must be assigned before the checksum is checked. A length
            // of 0 gives a frame that is full at once.
            payload = new byte[payloadLength];
        }

        /// <summary>
        /// A complete frame to transmit.
        /// </summary>
        public DataFrame(FrameType type, CommandType command, byte[] payload)
        {
            if (payload == null)
            {
                throw new ArgumentNullException("payload");
            }
            this.type = type;
            this.command = command;
            // The payload is cloned so that later changes to the caller's array do not alter the
            // frame or its checksum.
            this.payload = (byte[])payload.Clone();
            payloadIndex = payload.Length;
        }

        public FrameType Type
        {
            get { return type; }
            set { type = value; }
        }

        public CommandType Command
        {
            get { return command; }
            set { command = value; }
        }

        /// <summary>
        /// Adds one payload byte; false when the payload is already full.
        /// </summary>
        public bool AddPayload(byte data)
        {
            // A full payload is reported by returning false instead of throwing, so surplus bytes
            // are refused without an exception.
            if (IsPayloadFull())
            {
                return false;
            }
            payload[payloadIndex++] = data;
            return true;
        }

        public bool IsPayloadFull()
        {
            return payloadIndex == payload.Length;
        }

        public bool IsChecksumValid(byte checksum)
        {
            return CalculateChecksum() == checksum;
        }

        private byte CalculateChecksum()
        {
            // LEN is the payload length plus 3 for TYPE, CMD and CHK, and the int result is cut to
            // a byte, so a payload longer than 252 bytes wraps. Unfilled bytes of a receiving
            // frame count as zero. Example with payload 0x01, Request and CmdZWaveSendData: 0xFF ^
            // 0x04 = 0xFB, ^ 0x00 = 0xFB, ^ 0x13 = 0xE8, ^ 0x01 = 0xE9.
            byte checksum = (byte)(0xFF ^ (payload.Length + 3) ^ (byte)type ^ (byte)command);
            for (int i = 0; i < payload.Length; i++)
            {
                checksum ^= payload[i];
            }
            return checksum;
        }

        public byte[] GetFrameBuffer()
        {
            // The buffer is five bytes longer than the payload, for SOF, LEN, TYPE, CMD and CHK.
            // The example above becomes 01 04 00 13 01 E9.
            byte[] buffer = new byte[payload.Length + 5];
            buffer[0] = SOF;
            buffer[1] = (byte)(payload.Length + 3);
            buffer[2] = (byte)type;
            buffer[3] = (byte)command;
            Array.Copy(payload, 0, buffer, 4, payload.Length);
            buffer[buffer.Length - 1] = CalculateChecksum();
            return buffer;
        }

        public byte[] GetPayload()
        {
            // Returns a copy, so callers cannot change the frame's bytes through it.
            return (byte[])payload.Clone();
        }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            // Enum values print by name and each frame byte as two upper-case hex digits, for
            // example "Request CmdZWaveSendData: 01 04 00 13 01 E9".
            text.Append(type).Append(' ').Append(command).Append(':');
            foreach (byte b in GetFrameBuffer())
            {
                text.Append(' ').Append(b.ToString("X2", System.Globalization.CultureInfo.InvariantCulture));
            }
            return text.ToString();
        }
    }
}
