using System.Collections.Generic;

namespace ZWaveERTT
{
    /// <summary>
    /// In-memory cache of the command classes each node has reported, so class info survives a
    /// reload of the node list.
    /// </summary>
    public class CmdClassStorage
    {
        private Dictionary<byte, List<byte>> classes = new Dictionary<byte, List<byte>>();

        /// <summary>
        /// Stores one command class of a node; a class already stored is kept once.
        /// </summary>
        public void Store(byte node, byte cmdClass)
        {
            List<byte> list;
            if (!classes.TryGetValue(node, out list))
            {
                list = new List<byte>();
                classes[node] = list;
            }
            if (!list.Contains(cmdClass))
                list.Add(cmdClass);
        }

        /// <summary>
        /// The command classes stored for a node, or null when none are stored.
        /// </summary>
        public byte[] CmdClasses(byte node)
        {
            List<byte> list;
            if (classes.TryGetValue(node, out list))
                return list.ToArray();
            return null;
        }

        /// <summary>
        /// Forgets the command classes of a node.
        /// </summary>
        public void RemoveNode(byte node)
        {
            classes.Remove(node);
        }

        /// <summary>
        /// Forgets all stored command classes (the module's network was reset).
        /// </summary>
        public void ClearEEPROMData()
        {
            classes.Clear();
        }
    }
}
