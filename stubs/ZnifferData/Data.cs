// Stand-in for the sniffer library's captured-frame data (ZWave.ZnifferApplication.Data): a captured
// frame with its fields read from the frame bytes, the frame list, the payload filter and the
// header keys of frames that the frame definition does not describe.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZWave.ZnifferApplication.Data
{
    public static class HeaderStore
    {
        public const byte H_UNKNOWN = 0xFD;
        public const byte H_CRC_FALSE = 0xFE;
        public const byte H_WAKEUP = 0xFF;
    }

    /// <summary>
    /// One captured frame. The MAC header is home id (4 bytes), source, frame control (2 bytes),
    /// length and destination; a multicast frame has an address mask as destination, a routed frame
    /// a routing header after it; the payload follows, then the checksum.
    /// </summary>
    public struct DataItem
    {
        public static readonly DataItem Empty = new DataItem();

        private const int SourceIndex = 4, ControlIndex = 5, LengthIndex = 7, DestinationIndex = 8;

        public DataItem(int lineNo, byte speed, int wakeupCounter, byte headerType, byte[] dataBuffer) : this()
        {
            LineNo = lineNo;
            Speed = speed;
            WakeupCounter = wakeupCounter;
            HeaderType = headerType;
            DataBuffer = dataBuffer;
            IsNotEmpty = true;
            if (headerType != HeaderStore.H_WAKEUP && dataBuffer != null && dataBuffer.Length > DestinationIndex)
                ReadFrame(dataBuffer);
        }

        public int LineNo { get; private set; }
        /// <summary>0: 9.6 kbit/s, 1: 40 kbit/s, 2: 100 kbit/s.</summary>
        public byte Speed { get; private set; }
        public int WakeupCounter { get; private set; }
        public byte HeaderType { get; private set; }
        public byte[] DataBuffer { get; private set; }
        public bool IsNotEmpty { get; private set; }
        public bool IsCrcOk { get { return HeaderType != HeaderStore.H_CRC_FALSE; } }
        public bool IsWakeupBeam { get { return HeaderType == HeaderStore.H_WAKEUP; } }
        public byte[] HomeId { get; private set; }
        public byte Source { get; private set; }
        public byte[] Destination { get; private set; }
        /// <summary>Sent at low power (frame control bit 5).</summary>
        public bool IsLow { get; private set; }
        public byte[] Repeaters { get; private set; }
        public int RoutesCount { get { return Repeaters == null ? 0 : Repeaters.Length; } }
        /// <summary>Repeater sending this hop of a routed frame; 0 when the source sends it.</summary>
        public byte SrcHop { get; private set; }
        /// <summary>Repeater receiving this hop of a routed frame; 0 when the destination receives it.</summary>
        public byte DestHop { get; private set; }
        public byte[] Payload { get; private set; }

        private void ReadFrame(byte[] buffer)
        {
            HomeId = buffer.Take(SourceIndex).ToArray();
            Source = buffer[SourceIndex];
            byte control = buffer[ControlIndex];
            IsLow = (control & 0x20) != 0;
            // The length counts the whole frame: the checksum is one byte, two (CRC-16) at 100 kbit/s.
            int end = Math.Min(buffer[LengthIndex], buffer.Length) - (Speed > 1 ? 2 : 1);
            int index = DestinationIndex;
            if ((control & 0x0F) == 2)
            {
                // Multicast: a byte with the mask length in its low 5 bits, then the mask, bit 0 of
                // the first byte standing for node 1.
                int maskLength = buffer[index] & 0x1F;
                var ids = new List<byte>();
                for (int i = 0; i < maskLength * 8 && index + 1 + i / 8 < end; i++)
                    if ((buffer[index + 1 + i / 8] >> (i % 8) & 1) != 0)
                        ids.Add((byte)(i + 1));
                Destination = ids.ToArray();
                index += 1 + maskLength;
            }
            else
            {
                Destination = new[] { buffer[index] };
                index++;
                if ((control & 0x80) != 0 && index + 1 < end)
                {
                    // Routing header: a status byte (bit 0 set on the way back to the source), the
                    // repeater count (high nibble) and the hops done (low nibble), then the
                    // repeaters listed from the original source's side.
                    bool inbound = (buffer[index] & 0x01) != 0;
                    int count = buffer[index + 1] >> 4, hop = buffer[index + 1] & 0x0F;
                    Repeaters = buffer.Skip(index + 2).Take(Math.Max(0, Math.Min(count, end - index - 2))).ToArray();
                    index += 2 + count;
                    // The nodes in travel order, 0 standing for this frame's source and destination.
                    var path = new List<byte> { 0 };
                    path.AddRange(inbound ? Repeaters.Reverse() : Repeaters);
                    path.Add(0);
                    if (hop < path.Count - 1)
                    {
                        SrcHop = path[hop];
                        DestHop = path[hop + 1];
                    }
                }
            }
            Payload = index < end ? buffer.Skip(index).Take(end - index).ToArray() : new byte[0];
        }
    }

    /// <summary>A row of the trace: the index of its frame in the frame list.</summary>
    public class IntRef
    {
        public IntRef(int value)
        {
            Value = value;
        }

        public int Value { get; private set; }
    }

    /// <summary>The captured frames, in capture order.</summary>
    public class DataItemsCollection : List<DataItem>
    {
        public DataItem GetItem(IntRef ir)
        {
            return ir.Value >= 0 && ir.Value < Count ? this[ir.Value] : DataItem.Empty;
        }
    }

    /// <summary>A payload byte value to look for.</summary>
    public class ByteIndex
    {
        public ByteIndex(byte value)
        {
            Value = value;
        }

        public byte Value { get; private set; }
    }

    /// <summary>A payload filter: each entry lists the leading payload bytes of one match.</summary>
    public class FilterPayloadObject
    {
        public string SearchString { get; set; }
        public List<ByteIndex[]> Indexes { get; set; }
    }
}
