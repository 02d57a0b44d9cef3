namespace Pridevex.ZCmdClass
{
    /// <summary>
    /// Layout of the payload of an ApplicationCommandHandler frame from the serial API: receive
    /// status, source node, command length, then the command data.
    /// </summary>
    public static class FramePayload
    {
        /// <summary>
        /// Position of each field in the payload.
        /// </summary>
        public enum Index
        {
            RxStatus = 0,
            SrcNode = 1,
            CmdLen = 2,
            CmdData = 3
        }
    }
}
