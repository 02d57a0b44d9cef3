using System.Collections.Generic;

namespace ZWaveZniffer.Colors
{
    /// <summary>
    /// Row colour rules of the trace, tried in order; the first matching rule gives the colour.
    /// </summary>
    public class ColorSettings
    {
        public List<FrameColor> FrameBackColors { get; set; } = new List<FrameColor>();
        public List<FrameColor> FrameForeColors { get; set; } = new List<FrameColor>();
    }

    /// <summary>
    /// One colour rule; a condition counts only where its Specified flag is set, or for header
    /// codes where the list is not empty.
    /// </summary>
    public class FrameColor
    {
        /// <summary>A colour name or "#AARRGGBB".</summary>
        public string Color { get; set; }
        public byte Speed { get; set; }
        public bool SpeedSpecified { get; set; }
        public bool CrcOk { get; set; }
        public bool CrcOkSpecified { get; set; }
        public List<byte> HeaderCodes { get; set; }
        public bool IsWakeUpBeam { get; set; }
        public bool IsWakeUpBeamSpecified { get; set; }
    }
}
