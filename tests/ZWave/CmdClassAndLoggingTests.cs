using System.Threading;
using Pridevex.ZCmdClass;
using Pridevex.ZWave.Logging;
using Xunit;

namespace Tests.ZWave
{
    public class CmdClassAndLoggingTests
    {
        [Fact]
        public void FrameBuilderReturnsClassCommandAndParameters()
        {
            Assert.Equal(new byte[] { 0x20, 0x01, 0x63 }, ZW_class.ZW_BasicSetFrame(0x63));
            Assert.Equal(new byte[] { 0x20, 0x02 }, ZW_class.ZW_BasicGetFrame());
        }

        [Fact]
        public void LoggingHandsEachLineToTheLogEventHandler()
        {
            var log = new ZWaveLogging();
            string seen = null;
            var done = new ManualResetEvent(false);
            log.LogEvent += line => { seen = line; done.Set(); };
            log.Write("hello from the test");
            Assert.True(done.WaitOne(5000));
            Assert.EndsWith("hello from the test", seen);
        }
    }
}
