namespace Pridevex.ZWave.Communication
{
    /// <summary>
    /// Chip family byte of the init data.
    /// </summary>
    public enum ChipType : byte
    {
        Unknown = 0x00,
        ZW010x = 0x01,
        ZW020x = 0x02,
        ZW030x = 0x03,
        ZW040x = 0x04
    }

    /// <summary>
    /// Modes of ZWaveControllerChange; the values cross the serial link.
    /// </summary>
    public enum ControllerChangeMode : byte
    {
        Start = 0x02,
        Stop = 0x05,
        StopFailed = 0x06
    }

    /// <summary>
    /// Modes of ZWaveCreateNewPrimaryCtrl; the values cross the serial link.
    /// </summary>
    public enum CreateNewPrimaryControllerMode : byte
    {
        Start = 0x02,
        Stop = 0x05,
        StopFailed = 0x06
    }

    /// <summary>
    /// Clock setting of the controller.
    /// </summary>
    public class Time
    {
        public byte weekday;
        public byte hour;
        public byte minute;

        public Time(byte weekday, byte hour, byte minute)
        {
            this.weekday = weekday;
            this.hour = hour;
            this.minute = minute;
        }
    }
}
