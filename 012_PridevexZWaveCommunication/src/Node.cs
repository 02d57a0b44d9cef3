namespace Pridevex.ZWave.Communication
{
    /// <summary>
    /// A node of the network as the controller reports it in its protocol info.
    /// </summary>
    public class Node
    {
        private const byte LISTENING = 0x80;

        public Node(byte id, byte capability, byte security, byte reserved, byte basic, byte generic, byte specific)
            : this(id, capability, security, reserved, basic, generic, specific, null, false)
        {
        }

        public Node(byte id, byte capability, byte security, byte reserved, byte basic, byte generic, byte specific,
                    byte[] supportedCmdClasses, bool isVirtual)
        {
            Id = id;
            Capability = capability;
            Security = security;
            Reserved = reserved;
            Basic = basic;
            Generic = generic;
            Specific = specific;
            SupportedCmdClasses = supportedCmdClasses;
            IsVirtual = isVirtual;
        }

        public byte Id { get; set; }
        public byte Capability { get; set; }
        public byte Security { get; set; }
        public byte Reserved { get; set; }
        public byte Basic { get; set; }
        public byte Generic { get; set; }
        public byte Specific { get; set; }
        public byte[] SupportedCmdClasses { get; set; }
        public bool IsVirtual { get; set; }

        /// <summary>
        /// Bit 0x80 of the capability byte marks an always listening node.
        /// </summary>
        public bool IsNodeListening()
        {
            return (Capability & LISTENING) != 0;
        }
    }
}
