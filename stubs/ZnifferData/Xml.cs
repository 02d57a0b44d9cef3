// Stand-in for the sniffer library's XML definitions (ZWave.Xml.FrameHeader, ZWave.Xml.Application):
// the frame headers and the command classes with their commands.
using System.Collections.Generic;
using Utils;

namespace ZWave.Xml.FrameHeader
{
    public class FrameDefinition
    {
        public List<Header> Header { get; set; } = new List<Header>();
    }

    public class Header
    {
        public byte Key { get; set; }
        public string Text { get; set; }
        public bool IsRouted { get; set; }
        public bool IsAck { get; set; }
        public bool IsError { get; set; }
    }
}

namespace ZWave.Xml.Application
{
    public class ZWaveDefinition
    {
        public List<CommandClass> CommandClasses { get; set; } = new List<CommandClass>();
    }

    public class CommandClass
    {
        /// <summary>Hex text such as "0x20".</summary>
        public string Key { get; set; }
        public string Text { get; set; }
        public List<Command> Command { get; set; } = new List<Command>();
        public byte KeyId { get { return Tools.GetByte(Key); } }
    }

    public class Command
    {
        public string Key { get; set; }
        public string Text { get; set; }
        public byte KeyId { get { return Tools.GetByte(Key); } }
    }
}
