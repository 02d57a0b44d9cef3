/*
 * Collects payload bytes in a growable list. The constructors and both AddPayload overloads append
 * in call order, and Length counts the bytes held. GetPayload returns a new array each time, so
 * changing the result leaves the packet unchanged.
 */
using System;
using System.Collections.Generic;

namespace Pridevex.ZWave.Communication
{
    /// <summary>
    /// The payload of a request or of a received frame, without framing.
    /// </summary>
    public class DataPacket
    {
        private List<byte> payload = new List<byte>();

        public DataPacket()
        {
        }

        public DataPacket(byte[] payload)
        {
            AddPayload(payload);
        }

        public void AddPayload(byte data)
        {
            payload.Add(data);
        }

        public void AddPayload(byte[] data)
        {
            // A null array throws before anything is appended, so new DataPacket(null) fails at
            // construction.
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            payload.AddRange(data);
        }

        public byte[] GetPayload()
        {
            return payload.ToArray();
        }

        public int Length
        {
            get { return payload.Count; }
        }
    }
}
